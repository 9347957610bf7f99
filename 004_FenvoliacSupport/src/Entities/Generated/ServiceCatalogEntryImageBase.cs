namespace Fenvolia.cSupport.Entities.Generated
{
	using System;
	using System.Data.SqlClient;
	using Fenvolia.cSupport.Data;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	/// <summary>
	/// The abstract <see cref="ServiceCatalogEntryImageBase"/> class provides the base of all
	/// <see cref="ServiceCatalogEntryImage"/> instances. The core infrastructure of any
	/// <see cref="IEntity"/> instance is provided through the <see cref="EntityBase"/> base class.
	/// </summary>
	public abstract class ServiceCatalogEntryImageBase : EntityBase
	{
		#region Attribute Fields

		/// <summary>
		/// Creates a new empty <see cref="ServiceCatalogEntryImageBase"/> instance with a defer fill load span.
		/// </summary>
		public ServiceCatalogEntryImageBase() : this(0) {}

		/// <summary>
		/// Creates a new empty <see cref="ServiceCatalogEntryImageBase"/> instance with a defer fill load span.
		/// </summary>
		public ServiceCatalogEntryImageBase(Int32 identifier) : this(identifier, null) {}

			/// <summary>
		/// The underlying field for the <see cref="ImageData"/> property.
		/// </summary>
		protected Byte[] imageData = null;
		
		#endregion
		#region Constructors

		/// <summary>
		/// Creates a new <see cref="ServiceCatalogEntryImageBase"/> instance.
		/// </summary>
		/// <param name="serviceCatalogEntryImageLoadSpan">A <see cref="ServiceCatalogEntryImageLoadSpan"/> instance.</param>
		public ServiceCatalogEntryImageBase(Int32 identifier, ServiceCatalogEntryImageLoadSpan serviceCatalogEntryImageLoadSpan) : base(identifier)
		{
			// As for the entry, a null span gives ServiceCatalogEntryImageLoadSpan(false).
			// Otherwise a new span is built from the given one.
			if (serviceCatalogEntryImageLoadSpan == null)
			{
				this.loadSpan = new ServiceCatalogEntryImageLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ServiceCatalogEntryImageLoadSpan(serviceCatalogEntryImageLoadSpan);
			}
		}

		#endregion

		private ServiceCatalogEntryImageLoadSpan loadSpan;

		/// <summary>
		/// Gets the <see cref="ServiceCatalogEntryImageLoadSpan"/> instance that determines which properties are or are not loaded in the current instance.
		/// </summary>
		public ServiceCatalogEntryImageLoadSpan LoadSpan { get { if (this.loadSpan == null) this.loadSpan = new ServiceCatalogEntryImageLoadSpan(false); return this.loadSpan; } }

		#region Attribute Properties
		/// <summary>
		/// Gets or sets the imageData.
		/// </summary>
		/// <value>The imageData.</value>
		public virtual Byte[] ImageData
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.ImageData.State == LoadSpanState.Default))
				{
					if (!LoadSpan.ImageData.Load)
					{
						LogLazyLoad();
						this.loadSpan.ImageData.Load = true;
					}
					// Fill loads the image entity as a whole, so the cast needs the runtime type
					// to be ServiceCatalogEntryImage.
					ServiceCatalogEntryImageService.Fill((ServiceCatalogEntryImage)this);
				}

				return imageData;
			}
			set
			{
				this.VerifyIsEditable();

				// No normalizing is done. Null stays null, which is also the field's default.
				Byte[] normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.ImageData.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.ImageData.State == LoadSpanState.Default || this.imageData != normalized))
				{
					// Arrays compare by reference. Assigning a new array with identical bytes
					// marks Dirty, while changing bytes inside the held array changes no state.
					this.LoadSpan.ImageData.SetState(LoadSpanState.Dirty);
				}
				this.imageData = normalized;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sets the load span for this entity. This is strictly intended for the Data Tier and not for general use!
		/// </summary>
		/// <param name="loadSpan"></param>
		internal void SetLoadSpan(ServiceCatalogEntryImageLoadSpan loadSpan)
		{
			// This stores the given instance itself, so an owning entry can share its image child
			// span with this object.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			// There are no related entities to cascade to.
			base.SetReadOnly();
		}
		#endregion
	}
}

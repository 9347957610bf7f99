using System;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides service methods for the <see cref="ServiceCatalogEntryImageProvider"/> class and the <see cref="ServiceCatalogEntryImage"/> entity.
	/// </summary>
	public class ServiceCatalogEntryImageService: ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceCatalogEntryImageService"/> class that does not allow instantiation.
		/// </summary>
		private ServiceCatalogEntryImageService() { }

		#endregion

		#region Methods

		#region Get

		/// <summary>
		/// Retrieves a specific <see cref="ServiceCatalogEntryImage"/> instance for the given identifier.
		/// </summary>
		/// <param name="identifier">The unique identity of the <see cref="ServiceCatalogEntryImage"/> record requested for retrieval.</param>
		/// <param name="loadSpan">A set of data describing the populated and unpopulated properties (with their respective load statuses) and loaded and unloaded related entities (with their respective load statuses) for the requested data load.</param>
		/// <returns>
		/// A <see cref="ServiceCatalogEntryImage"/> instance.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">The identifier is not greater than zero.</exception>
		public static ServiceCatalogEntryImage Get(int identifier, ServiceCatalogEntryImageLoadSpan loadSpan)
		{
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			ServiceCatalogEntryImage serviceCatalogEntryImage = null;

			// The provider is disposed before returning. Images have no related collections to
			// fetch.
			using (ServiceCatalogEntryImageProvider provider = new ServiceCatalogEntryImageProvider())
			{
				serviceCatalogEntryImage = provider.Get(identifier, loadSpan);
			}

			return serviceCatalogEntryImage;
		}

		/// <summary>
		/// Retrieves the properties for the <see cref="ServiceCatalogEntryImage"/> instance's current state.
		/// </summary>
		/// <param name="serviceCatalogEntryImage">The <see cref="ServiceCatalogEntryImage"/> instance for which the properties will be retrieved.</param>
		/// <exception cref="System.ArgumentNullException">The <paramref name="serviceCatalogEntryImage"/> parameter cannot be null.</exception>
		internal static void Fill(ServiceCatalogEntryImage serviceCatalogEntryImage)
		{
			ServiceBase.ValidateEntity(serviceCatalogEntryImage, "serviceCatalogEntryImage");

			// The provider is opened only when properties were requested. Otherwise the instance
			// is left unchanged.
			if (serviceCatalogEntryImage.LoadSpan.LoadProperties)
			{
				using (ServiceCatalogEntryImageProvider provider = new ServiceCatalogEntryImageProvider())
				{
					provider.Fill(serviceCatalogEntryImage);
				}
			}
		}

		#endregion

		#region Save

		/// <summary>
		/// Saves a <see cref="ServiceCatalogEntryImage"/> instance to the data store.
		/// </summary> 
		/// <param name="serviceCatalogEntryImage">The <see cref="ServiceCatalogEntryImage"/> instance to save.</param>
		/// <exception cref="System.ArgumentNullException">The <paramref name="serviceCatalogEntryImage"/> parameter cannot be null.</exception>
		public static void Save(ServiceCatalogEntryImage serviceCatalogEntryImage)
		{
			// Unlike query charts, images have no required-field checks and no duplicate check
			// before writing.
			ServiceBase.ValidateEntity(serviceCatalogEntryImage, "serviceCatalogEntryImage", false);

			// An unchanged image returns without touching the data store.
			if (!serviceCatalogEntryImage.LoadSpan.IsDirty)
			{
				return;
			}

			using (ServiceCatalogEntryImageProvider provider = new ServiceCatalogEntryImageProvider())
			{
				// IsNew alone decides between insert and update.
				if (serviceCatalogEntryImage.IsNew)
				{
					provider.Insert(serviceCatalogEntryImage);
				}
				else
				{
					provider.Update(serviceCatalogEntryImage);
				}
			}

			// The statuses are reset only after the write succeeds, so a failed insert or update
			// leaves the image dirty for a retry.
			ServiceBase.UpdateDirtyLoadSpanStatuses(serviceCatalogEntryImage.LoadSpan);
		}

		#endregion

		#region Delete

		/// <summary>
		/// Deletes the specified <see cref="ServiceCatalogEntryImage"/> instance from the data store.
		/// </summary>
		/// <param name="serviceCatalogEntryImage">The <see cref="ServiceCatalogEntryImage"/> instance to be deleted.</param>
		/// <exception cref="System.ArgumentNullException">The <paramref name="serviceCatalogEntryImage"/> parameter cannot be null.</exception>
		public static void Delete(ServiceCatalogEntryImage serviceCatalogEntryImage)
		{
			ServiceBase.ValidateEntity(serviceCatalogEntryImage, "serviceCatalogEntryImage");

			using (ServiceCatalogEntryImageProvider provider = new ServiceCatalogEntryImageProvider())
			{
				provider.Delete(serviceCatalogEntryImage);
			}
		}

		#endregion

		#endregion
	}
}

using System;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents the class that handles the business logic for the ServiceContractAttachment entity.
	/// </summary>
	/// <remarks>
	/// It is not expected for developers to modify this file outside of the intended comment tags.
	/// It is encouraged to use partial classes to extend generated entities.
	/// </remarks>
	public class ServiceContractAttachmentService : ServiceBase
	{
		/// <summary>
		/// Prevents a default instance of the <see cref="ServiceContractAttachmentService"/> class from being created.
		/// </summary>
		private ServiceContractAttachmentService() { }

		#region Get

		/// <summary>
		/// Gets a ServiceContractAttachment instance by its identifier.
		/// </summary>
		/// <param name="identifier">The ServiceContractAttachment's unique identifier.</param>
		/// <param name="loadSpan">The ServiceContractAttachment's columns to load.</param>
		/// <returns>A ServiceContractAttachment instance.</returns>
		/// <exception cref="ArgumentOutOfRangeException">The identifier parameter is less than 1.</exception>
		/// <exception cref="ArgumentNullException">The loadSpan parameter is null.</exception>
		public static Fenvolia.cSupport.Entities.ServiceContractAttachment Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceContractAttachmentLoadSpan loadSpan)
		{
			// The identifier and load span are both checked before a provider is opened, so bad
			// arguments never reach the database layer.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ServiceContractAttachment entity = null;
			// The provider is disposed as soon as the row is read. The entity is returned as the
			// provider gave it, with no related records filled.
			using (Fenvolia.cSupport.Providers.ServiceContractAttachmentProvider provider = new Fenvolia.cSupport.Providers.ServiceContractAttachmentProvider())
			{
				entity = provider.Get(identifier, loadSpan);
			}

			return entity;
		}

		#endregion

		#region Fill

		/// <summary>
		/// Fills the specified ServiceContractAttachment instance.
		/// </summary>
		/// <param name="serviceContractAttachment">The ServiceContractAttachment instance to fill.</param>
		/// <exception cref="ArgumentNullException">The serviceContractAttachment parameter is null.</exception>
		internal static void Fill(Fenvolia.cSupport.Entities.ServiceContractAttachment serviceContractAttachment)
		{
			ValidateEntity(serviceContractAttachment, "serviceContractAttachment");

			// Fill is a no-op unless the load span asks for properties, so callers can pass
			// entities whose span requests only the key.
			if (serviceContractAttachment.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.ServiceContractAttachmentProvider provider = new Fenvolia.cSupport.Providers.ServiceContractAttachmentProvider())
				{
					provider.Fill(serviceContractAttachment);
				}
			}
		}

		#endregion
		
		#region Save

		/// <summary>
		/// Saves the specified ServiceContractAttachment instance to the database.
		/// </summary>
		/// <param name="serviceContractAttachment">The ServiceContractAttachment instance to save.</param>
		/// <exception cref="ArgumentNullException">The serviceContractAttachment parameter is null.</exception>
		public static void Save(Fenvolia.cSupport.Entities.ServiceContractAttachment serviceContractAttachment)
		{
			ValidateEntity(serviceContractAttachment, "serviceContractAttachment", false);
			// A clean entity returns here before any validation runs, so nothing below is checked
			// or written when no tracked column changed.
			if (!serviceContractAttachment.LoadSpan.IsDirty)
				return;
			
			// On insert, FileData and Guid must have been assigned in this session (state Dirty).
			// On update, fields left untouched keep their stored values and are not required.
			if (serviceContractAttachment.IsNew && serviceContractAttachment.LoadSpan.FileData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractAttachment.FileData");
			}
			
			if (serviceContractAttachment.IsNew && serviceContractAttachment.LoadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractAttachment.Guid");
			}

			// This applies to inserts and updates alike: any Guid assigned must not be Guid.Empty.
			if (serviceContractAttachment.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractAttachment.Guid == System.Guid.Empty)
			{
				throw new ArgumentOutOfRangeException("serviceContractAttachment.Guid", serviceContractAttachment.Guid, "The value is not valid.");
			}

			#region Logic before Save

			#endregion

			using (Fenvolia.cSupport.Providers.ServiceContractAttachmentProvider provider = new Fenvolia.cSupport.Providers.ServiceContractAttachmentProvider())
			{
				// IsNew alone chooses insert or update. The checks above rely on the same flag.
				if (serviceContractAttachment.IsNew)
				{
					provider.Insert(serviceContractAttachment);
				}
				else
				{
					provider.Update(serviceContractAttachment);
				}
			}

			// This is reached only after Insert or Update returns. If the provider throws, the
			// load span keeps its current states.
			UpdateDirtyLoadSpanStatuses(serviceContractAttachment.LoadSpan);

			#region Logic after Save

			#endregion
		}
		
		#endregion
		
		#region Delete

		/// <summary>
		/// Deletes the specified ServiceContractAttachment instance from the database.
		/// </summary>
		/// <param name="serviceContractAttachment">The ServiceContractAttachment instance to delete.</param>
		/// <exception cref="ArgumentNullException">The serviceContractAttachment parameter is null.</exception>
		public static void Delete(Fenvolia.cSupport.Entities.ServiceContractAttachment serviceContractAttachment)
		{
			ValidateEntity(serviceContractAttachment, "serviceContractAttachment");

			#region Logic before Delete

			#endregion

			using (Fenvolia.cSupport.Providers.ServiceContractAttachmentProvider provider = new Fenvolia.cSupport.Providers.ServiceContractAttachmentProvider())
			{
				provider.Delete(serviceContractAttachment);
			}
			
			#region Logic after Delete

			#endregion
		}
		
		#endregion
	}
}

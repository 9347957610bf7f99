using System;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents the class that handles the business logic for the ServiceContractCustomNotificationAttachment entity.
	/// </summary>
	/// <remarks>
	/// It is not expected for developers to modify this file outside of the intended comment tags.
	/// It is encouraged to use partial classes to extend generated entities.
	/// </remarks>
	public class ServiceContractCustomNotificationAttachmentService : ServiceBase
	{
		/// <summary>
		/// Prevents a default instance of the <see cref="ServiceContractCustomNotificationAttachmentService"/> class from being created.
		/// </summary>
		private ServiceContractCustomNotificationAttachmentService() { }

		#region Get

		/// <summary>
		/// Gets a ServiceContractCustomNotificationAttachment instance by its identifier.
		/// </summary>
		/// <param name="identifier">The ServiceContractCustomNotificationAttachment's unique identifier.</param>
		/// <param name="loadSpan">The ServiceContractCustomNotificationAttachment's columns to load.</param>
		/// <returns>A ServiceContractCustomNotificationAttachment instance.</returns>
		/// <exception cref="ArgumentOutOfRangeException">The identifier parameter is less than 1.</exception>
		/// <exception cref="ArgumentNullException">The loadSpan parameter is null.</exception>
		public static Fenvolia.cSupport.Entities.ServiceContractCustomNotificationAttachment Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ServiceContractCustomNotificationAttachment entity = null;
			using (Fenvolia.cSupport.Providers.ServiceContractCustomNotificationAttachmentProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCustomNotificationAttachmentProvider())
			{
				// The attachment is returned as read, with no related records filled.
				entity = provider.Get(identifier, loadSpan);
			}

			return entity;
		}

		#endregion

		#region Fill

		/// <summary>
		/// Fills the specified ServiceContractCustomNotificationAttachment instance.
		/// </summary>
		/// <param name="serviceContractCustomNotificationAttachment">The ServiceContractCustomNotificationAttachment instance to fill.</param>
		/// <exception cref="ArgumentNullException">The serviceContractCustomNotificationAttachment parameter is null.</exception>
		internal static void Fill(Fenvolia.cSupport.Entities.ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment)
		{
			ValidateEntity(serviceContractCustomNotificationAttachment, "serviceContractCustomNotificationAttachment");

			// Fill reads nothing unless properties are requested in the load span.
			if (serviceContractCustomNotificationAttachment.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.ServiceContractCustomNotificationAttachmentProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCustomNotificationAttachmentProvider())
				{
					provider.Fill(serviceContractCustomNotificationAttachment);
				}
			}
		}

		#endregion
		
		#region Save

		/// <summary>
		/// Saves the specified ServiceContractCustomNotificationAttachment instance to the database.
		/// </summary>
		/// <param name="serviceContractCustomNotificationAttachment">The ServiceContractCustomNotificationAttachment instance to save.</param>
		/// <exception cref="ArgumentNullException">The serviceContractCustomNotificationAttachment parameter is null.</exception>
		public static void Save(Fenvolia.cSupport.Entities.ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment)
		{
			ValidateEntity(serviceContractCustomNotificationAttachment, "serviceContractCustomNotificationAttachment", false);
			// A clean attachment returns here, skipping every check below.
			if (!serviceContractCustomNotificationAttachment.LoadSpan.IsDirty)
				return;
			
			// A new attachment needs FileName, FileSize, FileData and Guid all assigned. On
			// update, only the fields changed in this session are checked.
			if (serviceContractCustomNotificationAttachment.IsNew && serviceContractCustomNotificationAttachment.LoadSpan.FileName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractCustomNotificationAttachment.FileName");
			}

			// A null FileName raises ArgumentNullException and an empty one raises
			// ArgumentOutOfRangeException. Whitespace-only names pass.
			if (serviceContractCustomNotificationAttachment.LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractCustomNotificationAttachment.FileName == null)
			{
				throw new ArgumentNullException("serviceContractCustomNotificationAttachment.FileName", "The parameter cannot be null.");
			}
			
			if (serviceContractCustomNotificationAttachment.LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractCustomNotificationAttachment.FileName == string.Empty)
			{
				throw new ArgumentOutOfRangeException("serviceContractCustomNotificationAttachment.FileName", serviceContractCustomNotificationAttachment.FileName, "The value is not valid.");
			}
			
			if (serviceContractCustomNotificationAttachment.IsNew && serviceContractCustomNotificationAttachment.LoadSpan.FileSize.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractCustomNotificationAttachment.FileSize");
			}

			// Only a size of exactly zero is rejected here. FileSize is not compared with the
			// length of FileData.
			if (serviceContractCustomNotificationAttachment.LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractCustomNotificationAttachment.FileSize == 0)
			{
				throw new ArgumentOutOfRangeException("serviceContractCustomNotificationAttachment.FileSize", serviceContractCustomNotificationAttachment.FileSize, "The value is not valid.");
			}
			
			if (serviceContractCustomNotificationAttachment.IsNew && serviceContractCustomNotificationAttachment.LoadSpan.FileData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractCustomNotificationAttachment.FileData");
			}

			// FileData.Length is read directly, so a null FileData throws NullReferenceException
			// here rather than ArgumentNullException. An empty array is rejected.
			if (serviceContractCustomNotificationAttachment.LoadSpan.FileData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractCustomNotificationAttachment.FileData.Length == 0)
			{
				throw new ArgumentOutOfRangeException("serviceContractCustomNotificationAttachment.FileData", serviceContractCustomNotificationAttachment.FileData, "The value is not valid.");
			}
			
			if (serviceContractCustomNotificationAttachment.IsNew && serviceContractCustomNotificationAttachment.LoadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractCustomNotificationAttachment.Guid");
			}

			// Any assigned Guid must differ from Guid.Empty, on insert and update alike.
			if (serviceContractCustomNotificationAttachment.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractCustomNotificationAttachment.Guid == System.Guid.Empty)
			{
				throw new ArgumentOutOfRangeException("serviceContractCustomNotificationAttachment.Guid", serviceContractCustomNotificationAttachment.Guid, "The value is not valid.");
			}

			#region Logic before Save

			#endregion

			using (Fenvolia.cSupport.Providers.ServiceContractCustomNotificationAttachmentProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCustomNotificationAttachmentProvider())
			{
				// IsNew selects insert or update, matching the required-field checks above.
				if (serviceContractCustomNotificationAttachment.IsNew)
				{
					provider.Insert(serviceContractCustomNotificationAttachment);
				}
				else
				{
					provider.Update(serviceContractCustomNotificationAttachment);
				}
			}
			
			// The load span is reset only after the provider call succeeds.
			UpdateDirtyLoadSpanStatuses(serviceContractCustomNotificationAttachment.LoadSpan);
			#region Logic after Save

			#endregion
		}
		
		#endregion
		
		#region Delete

		/// <summary>
		/// Deletes the specified ServiceContractCustomNotificationAttachment instance from the database.
		/// </summary>
		/// <param name="serviceContractCustomNotificationAttachment">The ServiceContractCustomNotificationAttachment instance to delete.</param>
		/// <exception cref="ArgumentNullException">The serviceContractCustomNotificationAttachment parameter is null.</exception>
		public static void Delete(Fenvolia.cSupport.Entities.ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment)
		{
			// Only the entity is validated before deletion.
			ValidateEntity(serviceContractCustomNotificationAttachment, "serviceContractCustomNotificationAttachment");

			#region Logic before Delete

			#endregion

			using (Fenvolia.cSupport.Providers.ServiceContractCustomNotificationAttachmentProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCustomNotificationAttachmentProvider())
			{
				provider.Delete(serviceContractCustomNotificationAttachment);
			}
		}

		#endregion
	}
}

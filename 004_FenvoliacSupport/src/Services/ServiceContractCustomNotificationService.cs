using System;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents the class that handles the business logic for the ServiceContractCustomNotification entity.
	/// </summary>
	/// <remarks>
	/// It is not expected for developers to modify this file outside of the intended comment tags.
	/// It is encouraged to use partial classes to extend generated entities.
	/// </remarks>
	public class ServiceContractCustomNotificationService : ServiceBase
	{
		/// <summary>
		/// Prevents a default instance of the <see cref="ServiceContractCustomNotificationService"/> class from being created.
		/// </summary>
		private ServiceContractCustomNotificationService() { }

		#region Get

		/// <summary>
		/// Gets a ServiceContractCustomNotification instance by its identifier.
		/// </summary>
		/// <param name="identifier">The ServiceContractCustomNotification's unique identifier.</param>
		/// <param name="loadSpan">The ServiceContractCustomNotification's columns to load.</param>
		/// <returns>A ServiceContractCustomNotification instance.</returns>
		/// <exception cref="ArgumentOutOfRangeException">The identifier parameter is less than 1.</exception>
		/// <exception cref="ArgumentNullException">The loadSpan parameter is null.</exception>
		public static Fenvolia.cSupport.Entities.ServiceContractCustomNotification Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ServiceContractCustomNotification entity = null;
			using (Fenvolia.cSupport.Providers.ServiceContractCustomNotificationProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCustomNotificationProvider())
			{
				// The notification is returned as read, with no related records filled.
				entity = provider.Get(identifier, loadSpan);
			}

			return entity;
		}

		#endregion

		#region Fill

		/// <summary>
		/// Fills the specified ServiceContractCustomNotification instance.
		/// </summary>
		/// <param name="serviceContractCustomNotification">The ServiceContractCustomNotification instance to fill.</param>
		/// <exception cref="ArgumentNullException">The serviceContractCustomNotification parameter is null.</exception>
		internal static void Fill(Fenvolia.cSupport.Entities.ServiceContractCustomNotification serviceContractCustomNotification)
		{
			ValidateEntity(serviceContractCustomNotification, "serviceContractCustomNotification");

			// Nothing is read unless the load span asks for properties.
			if (serviceContractCustomNotification.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.ServiceContractCustomNotificationProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCustomNotificationProvider())
				{
					provider.Fill(serviceContractCustomNotification);
				}
			}
		}

		#endregion
		
		#region Save

		/// <summary>
		/// Saves the specified ServiceContractCustomNotification instance to the database.
		/// </summary>
		/// <param name="serviceContractCustomNotification">The ServiceContractCustomNotification instance to save.</param>
		/// <exception cref="ArgumentNullException">The serviceContractCustomNotification parameter is null.</exception>
		public static void Save(Fenvolia.cSupport.Entities.ServiceContractCustomNotification serviceContractCustomNotification)
		{
			ValidateEntity(serviceContractCustomNotification, "serviceContractCustomNotification", false);
			// An unchanged notification returns before any check and writes nothing.
			if (!serviceContractCustomNotification.LoadSpan.IsDirty)
				return;
			
			// Guid is required on insert, and any assigned Guid must not be Guid.Empty, including
			// on updates.
			if (serviceContractCustomNotification.IsNew && serviceContractCustomNotification.LoadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractCustomNotification.Guid");
			}

			if (serviceContractCustomNotification.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractCustomNotification.Guid == System.Guid.Empty)
			{
				throw new ArgumentOutOfRangeException("serviceContractCustomNotification.Guid", serviceContractCustomNotification.Guid, "The value is not valid.");
			}
			
			// NotificationEvent and Recipients must be assigned on insert, but their values are
			// not checked here. On update, they may be left unchanged.
			if (serviceContractCustomNotification.IsNew && serviceContractCustomNotification.LoadSpan.NotificationEvent.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "NotificationEvent");
			}
			
			if (serviceContractCustomNotification.IsNew && serviceContractCustomNotification.LoadSpan.Recipients.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Recipients");
			}

			#region Logic before Save

			#endregion

			// IsNew alone selects insert or update.
			using (Fenvolia.cSupport.Providers.ServiceContractCustomNotificationProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCustomNotificationProvider())
			{
				if (serviceContractCustomNotification.IsNew)
				{
					provider.Insert(serviceContractCustomNotification);
				}
				else
				{
					provider.Update(serviceContractCustomNotification);
				}
			}

			// Dirty states are cleared only after a successful provider call.
			UpdateDirtyLoadSpanStatuses(serviceContractCustomNotification.LoadSpan);

			#region Logic after Save

			#endregion
		}
		
		#endregion
		
		#region Delete

		/// <summary>
		/// Deletes the specified ServiceContractCustomNotification instance from the database.
		/// </summary>
		/// <param name="serviceContractCustomNotification">The ServiceContractCustomNotification instance to delete.</param>
		/// <exception cref="ArgumentNullException">The serviceContractCustomNotification parameter is null.</exception>
		public static void Delete(Fenvolia.cSupport.Entities.ServiceContractCustomNotification serviceContractCustomNotification)
		{
			// The provider delete receives the entity after the validation step only.
			ValidateEntity(serviceContractCustomNotification, "serviceContractCustomNotification");

			#region Logic before Delete

			#endregion

			using (Fenvolia.cSupport.Providers.ServiceContractCustomNotificationProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCustomNotificationProvider())
			{
				provider.Delete(serviceContractCustomNotification);
			}
			
			#region Logic after Delete
	
			#endregion
		}
		
		#endregion
		#region Special
		/// <summary>
		/// Gets the specified service contract custom notification.
		/// </summary>
		/// <param name="loadSpan">The service contract custom notification load span.</param>
		/// <param name="eventType">The event type.</param>
		/// <param name="recipient">The recipient.</param>
		/// <returns>The service contract custom notification that matches the input criteria.</returns>
		public static Fenvolia.cSupport.Entities.ServiceContractCustomNotification GetForEventTypeAndRecipient(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan, Fenvolia.cSupport.Entities.ServiceContractNotificationEvent eventType, Fenvolia.cSupport.Entities.IncidentNotificationRecipient recipient)
		{
			// Only the load span is validated. eventType and recipient are passed to the provider
			// unchecked.
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ServiceContractCustomNotification entity = null;
			using (Fenvolia.cSupport.Providers.ServiceContractCustomNotificationProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCustomNotificationProvider())
			{
				// What the provider returns is passed back as is, with no related records filled.
				entity = provider.GetForEventTypeAndRecipient(loadSpan, eventType, recipient);
			}

			return entity;
		}


		#endregion

	}
}

using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents a service for work with <see cref="ChangeCustomNotification"/> entities.
	/// </summary>
	public class ChangeCustomNotificationService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Prevents a default instance of the ChangeCustomNotificationService class from being created.
		/// </summary>
		private ChangeCustomNotificationService()
		{
		}

		#endregion

		#region Static methods

		/// <summary>
		/// Gets the identified change notification.
		/// </summary>
		/// <param name="identifier">The notification identifier.</param>
		/// <param name="loadSpan">The load span indicating which properties to load.</param>
		/// <returns>The identified change notification.</returns>
		public static ChangeCustomNotification Get(int identifier, ChangeCustomNotificationLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeCustomNotification changeCustomNotification = null;

			using (var provider = new ChangeCustomNotificationProvider())
			{
				// The provider's result is returned as is; no related entities are filled here.
				changeCustomNotification = provider.Get(identifier, loadSpan);
			}

			return changeCustomNotification;
		}

		/// <summary>
		/// Fills the properties of the notification.
		/// </summary>
		/// <param name="changeCustomNotification">The notification to fill.</param>
		internal static void Fill(ChangeCustomNotification changeCustomNotification)
		{
			ValidateEntity(changeCustomNotification, "changeCustomNotification");

			if (changeCustomNotification.LoadSpan.LoadProperties)
			{
				using (var provider = new ChangeCustomNotificationProvider())
				{
					provider.Fill(changeCustomNotification);
				}
			}
		}

		/// <summary>
		/// Saves the notification.
		/// </summary>
		/// <param name="changeCustomNotification">The notification to save.</param>
		public static void Save(ChangeCustomNotification changeCustomNotification)
		{
			ValidateEntity(changeCustomNotification, "changeCustomNotification", false);

			// An unchanged notification is skipped; no provider is opened and the span statuses
			// are not updated.
			if (changeCustomNotification.LoadSpan.IsDirty == false)
			{
				return;
			}

			// A new notification must have NotificationEvent and Recipients assigned. Their values
			// are not checked here, and existing records skip both checks.
			if (changeCustomNotification.IsNew == true && changeCustomNotification.LoadSpan.NotificationEvent.State != LoadSpanState.Dirty)
			{
				// Here the parameter name is the bare field name, not the entity-qualified name
				// used by the work history service.
				throw new ArgumentException("The field is required and must be assigned a value.", "NotificationEvent");
			}

			if (changeCustomNotification.IsNew == true && changeCustomNotification.LoadSpan.Recipients.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Recipients");
			}

			using (var provider = new ChangeCustomNotificationProvider())
			{
				if (changeCustomNotification.IsNew == true)
				{
					provider.Insert(changeCustomNotification);
				}
				else
				{
					provider.Update(changeCustomNotification);
				}
			}

			// This is reached only after a successful insert or update, so a failed save leaves
			// the spans dirty.
			UpdateDirtyLoadSpanStatuses(changeCustomNotification.LoadSpan);
		}

		/// <summary>
		/// Gets an notification by event type and recipient.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="eventType">The event type.</param>
		/// <param name="recipient">The recipient.</param>
		/// <returns>An notification by event type and recipient.</returns>
		public static ChangeCustomNotification GetForEventTypeAndRecipient(ChangeCustomNotificationLoadSpan loadSpan, ChangeNotificationEvent eventType, IncidentNotificationRecipient recipient)
		{
			// Only the load span is checked; eventType and recipient reach the provider unchecked.
			ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeCustomNotification changeCustomNotification = null;

			using (var provider = new ChangeCustomNotificationProvider())
			{
				changeCustomNotification = provider.GetForEventTypeAndRecipient(loadSpan, eventType, recipient);
			}

			return changeCustomNotification;
		}

		/// <summary>
		/// Deletes the notification.
		/// </summary>
		/// <param name="changeCustomNotification">The notification to delete.</param>
		public static void Delete(ChangeCustomNotification changeCustomNotification)
		{
			ValidateEntity(changeCustomNotification, "changeCustomNotification");

			using (var provider = new ChangeCustomNotificationProvider())
			{
				provider.Delete(changeCustomNotification);
			}
		}

		#endregion
	}
}

/*
 * Deletes and looks up change custom notification rows through DataAccessService. Each command
 * first adds its parameters to that service and then clears them in a finally block, so no
 * parameter carries over into a later command. The event type and recipient lookup builds a custom
 * where condition and loads matching rows through the base LoadCollection.
 */
using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Implementation of the <see cref="ChangeCustomNotificationProviderBase"/> class.
	/// </summary>
	internal class ChangeCustomNotificationProvider
		: ChangeCustomNotificationProviderBase
	{

		#region DataDefinitions
		internal class DataDefinitions : ChangeCustomNotificationProviderBase.DataDefinitionsBase
		{

		}
		#endregion //DataDefinitions

		#region Get
		#region Delete(ChangeCustomNotification changeCustomNotification)
		/// <summary>
		/// Deletes the specified ChangeCustomNotification.
		/// </summary>
		/// <param name="changeCustomNotification">The ChangeCustomNotification to delete.</param>
		internal void Delete(ChangeCustomNotification changeCustomNotification)
		{
			// Validation runs before any parameter is added, so a rejected entity leaves the
			// parameter list untouched.
			ValidateEntity(changeCustomNotification, "changeCustomNotification");
			string commandText = "DELETE FROM CHANGE_CUSTOM_NOTIFICATIONS WHERE ID = @identifier";
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, changeCustomNotification.Identifier);
				DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			finally
			{
				// Clearing in finally removes @identifier even when Execute throws.
				DataAccessService.ClearParameters();
			}

		}
		#endregion
		#region ChangeCustomNotification GetForEventTypeAndRecipient(ChangeCustomNotificationLoadSpan loadSpan, ChangeNotificationEvent eventType, IncidentNotificationRecipient recipient)
		/// <summary>
		/// Gets the ChangeCustomNotification for the specified event type and recipient.
		/// </summary>
		/// <param name="loadSpan">ChangeCustomNotificationLoadSpan specifying how deep to load.</param>
		/// <param name="eventType">The notification event type.</param>
		/// <param name="recipient">The recipient.</param>
		/// <returns>A ChangeCustomNotification.</returns>
		internal ChangeCustomNotification GetForEventTypeAndRecipient(
			ChangeCustomNotificationLoadSpan loadSpan, ChangeNotificationEvent eventType, IncidentNotificationRecipient recipient)
		{
			EntityQuery query = new EntityQuery();
			// The bitwise AND matches a row when its recipients flags share any bit with the given
			// recipient. For example, stored 5 with recipient 4 gives 4 > 0, which is a match,
			// while recipient 2 gives 0, which is not.
			query.CustomWhereCondition = String.Format("{0} = @notificationEvent AND ({1} & @recipient) > 0",
				 "CHANGE_EVENT_TYPE", "RECIPIENTS");

			try
			{
				DataAccessService.AddParameter("@notificationEvent", DataDefinitions.NotificationEventColumn, (long)eventType);
				DataAccessService.AddParameter("@recipient", DataDefinitions.RecipientsColumn, (int)recipient);
				ChangeCustomNotificationCollection collection = LoadCollection(loadSpan, query);
				// Only the first matching row is returned. With no match, a new
				// ChangeCustomNotification built from 0 and the load span is returned instead of
				// null.
				return collection.Count > 0 ? collection[0] : new ChangeCustomNotification(0, loadSpan);
			}
			finally
			{
				// Runs even when LoadCollection throws, so @notificationEvent and @recipient do
				// not leak into the next command.
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		#endregion
	}
}

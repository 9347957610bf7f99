namespace Fenvolia.cSupport.Providers
{
	#region Using directives

	using System.Data;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;

	#endregion

	/// <summary>
	/// Provider class for the <see cref="ProblemCustomNotification"/> entity.
	/// </summary>
	internal class ProblemCustomNotificationProvider : Generated.ProblemCustomNotificationProviderBase
	{
		#region Internal members

		/// <summary>
		/// Deletes an existing problem notification.
		/// </summary>
		/// <param name="problemCustomNotification">The notification to delete.</param>
		/// <exception cref="System.ArgumentNullException">
		/// The argument is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// The argument is not an existing entity.
		/// </exception>
		internal void Delete(ProblemCustomNotification problemCustomNotification)
		{
			// Validation runs before any parameter is added, so a rejected argument leaves nothing
			// on the shared parameter list.
			ValidateEntity(problemCustomNotification, "problemCustomNotification");

			string query = "DELETE FROM PROBLEM_CUSTOM_NOTIFICATIONS " +
							"WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter(
							"@identifier", DataDefinitions.IdentifierColumn, problemCustomNotification.Identifier);

				DataAccessService.Execute(CommandType.Text, query.ToString());
			}
			finally
			{
				// Parameters live on the shared data access service, so they are cleared even when
				// the command throws and are not carried into the next command.
				DataAccessService.ClearParameters();
			}
		}


		/// <summary>
		/// Gets a custom notification with a matching type and recipient.
		/// </summary>
		/// <param name="loadSpan">The span to load</param>
		/// <param name="eventType">The event type to match</param>
		/// <param name="recipient">The recipient to match.</param>
		/// <returns>The matching notification if found. If not, an empty notification.</returns>
		internal ProblemCustomNotification GetForEventTypeAndRecipient(
			ProblemCustomNotificationLoadSpan loadSpan, ProblemNotificationEvent eventType, IncidentNotificationRecipient recipient)
		{
			EntityQuery query = new EntityQuery();
			// The recipients column holds a set of bits, and a row matches when it shares any bit
			// with the given recipient. For example, a stored value of 5 matches recipient 4 (5 &
			// 4 = 4) but not recipient 2 (5 & 2 = 0).
			query.CustomWhereCondition = 
				string.Format("{0} = @notificationEvent AND ({1} & @recipient) > 0",
					DataDefinitions.NotificationEvent, DataDefinitions.Recipients);

			try
			{
				this.DataAccessService.AddParameter(
					"@notificationEvent", DataDefinitions.NotificationEventColumn, (int)eventType);

				this.DataAccessService.AddParameter(
					"@recipient", DataDefinitions.RecipientsColumn, (int)recipient);

				ProblemCustomNotificationCollection collection = LoadCollection(loadSpan, query);

				// When several rules match, only the first loaded is returned. When none match, a
				// new notification is returned instead of null.
				return collection.Count > 0 ? collection[0] : new ProblemCustomNotification(0, loadSpan);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Data definitions

		/// <summary>
		/// Data definitions for the <see cref="ProblemCustomNotification"/> entity.
		/// </summary>
		internal class DataDefinitions : Generated.ProblemCustomNotificationProviderBase.DataDefinitionsBase
		{
		}

		#endregion
	} 
}

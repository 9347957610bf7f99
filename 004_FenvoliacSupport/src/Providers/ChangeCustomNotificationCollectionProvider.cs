using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Implementation of the <see cref="ChangeCustomNotificationProviderBase"/> class.
	/// </summary>
	internal class ChangeCustomNotificationCollectionProvider
		: ChangeCustomNotificationProviderBase
	{
		#region DataDefinitions

		/// <summary>
		/// Reuses the column definitions declared on ChangeCustomNotificationProvider.
		/// </summary>
		private class DataDefinitions : ChangeCustomNotificationProvider.DataDefinitions
		{

		}

		#endregion

		#region Get

		/// <summary>
		/// Gets all ChangeCustomNotifications.
		/// </summary>
		/// <param name="loadSpan">ChangeCustomNotificationLoadSpan specifying how deep to load.</param>
		/// <returns>An ChangeCustomNotificationCollection.</returns>
		internal ChangeCustomNotificationCollection Get(ChangeCustomNotificationLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query loads every rule.
			return LoadCollection(loadSpan, (EntityQuery)null);
		}

		/// <summary>
		/// Gets ChangeCustomNotifications.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="loadSpan">ChangeCustomNotificationLoadSpan specifying how deep to load.</param>
		/// <returns>An ChangeCustomNotificationCollection.</returns>
		internal ChangeCustomNotificationCollection Get(EntityQuery query, ChangeCustomNotificationLoadSpan loadSpan)
		{
			if (query == null)
				throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}
		#endregion

		#region GetForNotificationEvent(ChangeCustomNotificationLoadSpan loadSpan, ChangeNotificationEvent notificationEvent, ChangeCustomNotification notification)
		/// <summary>
		/// Loads a collection of ChangeCustomNotifications for the specified notification event.
		/// </summary>
		/// <param name="notificationEvent">The notification event.</param>
		/// <param name="notification">The notification.</param>
		/// <param name="loadSpan">
		/// ChangeCustomNotificationLoadSpan specifying how deep to load.
		/// </param>
		/// <returns>A ChangeCustomNotificationCollection.</returns>
		/// <remarks>
		/// This should only be used for checking for notifications that already exist for a specific
		/// event.
		/// </remarks>
		internal ChangeCustomNotificationCollection GetForNotificationEvent(ChangeCustomNotificationLoadSpan loadSpan,
			ChangeNotificationEvent notificationEvent, ChangeCustomNotification notification)
		{
			// Event 0 means no event, so the query and the shared parameters are skipped and an
			// empty collection is returned.
			if ((long)notificationEvent == 0)
				return new ChangeCustomNotificationCollection();

			EntityQuery query = new EntityQuery();
			try
			{
				// Only the column name is formatted into the condition. The event value is bound
				// as a parameter.
				query.CustomWhereCondition = String.Format(" {0} = @notificationEvent", "CHANGE_EVENT_TYPE");
				DataAccessService.AddParameter("@notificationEvent", DataDefinitions.NotificationEventColumn, (long)notificationEvent);

				// An existing rule is left out of the results so editing it does not report itself
				// as already set for the event. A new rule has no stored ID to exclude.
				if (!(notification.IsNew))
				{
					query.CustomWhereCondition = String.Format("{0} AND {1} != @id", query.CustomWhereCondition, "ID");
					DataAccessService.AddParameter("@id", DataDefinitions.IdentifierColumn, notification.Identifier);
				}

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters sit on the shared DataAccessService, so they are cleared even when
				// loading throws. Otherwise @notificationEvent and @id would leak into the next
				// command.
				DataAccessService.ClearParameters();
			}

		}
		#endregion

	}
}

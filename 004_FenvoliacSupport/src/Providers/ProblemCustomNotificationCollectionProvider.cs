namespace Fenvolia.cSupport.Providers
{
	#region Using directives

	using System;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;

	#endregion
	
	/// <summary>
	/// Provider class for the <see cref="ProblemCustomNotificationCollection"/> entity.
	/// </summary>
	internal class ProblemCustomNotificationCollectionProvider : Generated.ProblemCustomNotificationProviderBase
	{
		#region Internal members
		
		/// <summary>
		/// Gets a problem notification collection objects from the database matching a supplied load span.
		/// </summary>
		/// <param name="loadSpan">The load span to match.</param>
		/// <exception cref="System.ArgumentNullException">
		/// The argument is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// The argument is not an valid enumeration value.
		/// </exception>
		/// <returns>The problem notification collection for the specified query.</returns>
		internal ProblemCustomNotificationCollection Get(ProblemCustomNotificationLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// No query is passed, so this overload lists all rules.
			return LoadCollection(loadSpan, null);
		}

		
		/// <summary>
		/// Gets a problem notification objects from the database matching a supplied custom query.
		/// </summary>
		/// <param name="query">The custom search query.</param>
		/// <param name="loadSpan">The load span to match.</param>
		/// <exception cref="System.ArgumentNullException">
		/// The argument is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// The argument is not an valid enumeration value.
		/// </exception>
		/// <returns>The problem notification collection for the specified query.</returns>
		internal ProblemCustomNotificationCollection Get(EntityQuery query, ProblemCustomNotificationLoadSpan loadSpan)
		{
			// The query is checked before the load span, so a null query is reported even when the
			// load span is also invalid.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			// The query is used as given. Any parameter its condition names must already be on the
			// data access service, because this overload neither adds nor clears parameters.
			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Gets a collection of problem notifications for a given notification event.
		/// </summary>
		/// <param name="loadSpan">The load span to apply.</param>
		/// <param name="notificationEvent">The notification event to match.</param>
		/// <param name="notification">The notification to be excluded from the result.</param>
		internal ProblemCustomNotificationCollection GetForNotificationEvent(
			ProblemCustomNotificationLoadSpan loadSpan, ProblemNotificationEvent notificationEvent, 
			ProblemCustomNotification notification)
		{
			// A None event returns an empty collection without running a query.
			if (notificationEvent == ProblemNotificationEvent.None)
			{
				return new ProblemCustomNotificationCollection();
			}

			EntityQuery query = new EntityQuery();
			
			try
			{
				query.CustomWhereCondition =
					string.Format(" {0} = @notificationEvent", DataDefinitions.NotificationEvent);

				this.DataAccessService.AddParameter(
					"@notificationEvent", DataDefinitions.NotificationEventColumn, (int)notificationEvent);

				// A new notification has no stored row to leave out. For a saved one, the
				// identifier test is appended, so a row must match the event and must also not be
				// that notification.
				if (notification.IsNew == false)
				{
					query.CustomWhereCondition =
						string.Format("{0} AND {1} != @id", query.CustomWhereCondition, DataDefinitions.Identifier);

					this.DataAccessService.AddParameter(
						"@id", DataDefinitions.IdentifierColumn, notification.Identifier);
				}

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// Cleared on every path, including when loading throws, so neither parameter
				// reaches a later command.
				this.DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Data definitions

		/// <summary>
		/// Data definitions for the <see cref="ProblemCustomNotificationCollection"/> entity.
		/// </summary>
		private class DataDefinitions : ProblemCustomNotificationProvider.DataDefinitions
		{
		}

		#endregion
	}
}

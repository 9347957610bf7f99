using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Service used to make single calls to data layer to handle processing around entity collections.
  /// </summary>
  public class IncidentCustomNotificationCollectionService : ServiceBase
  {
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    private IncidentCustomNotificationCollectionService()
    { }

    /// <summary>
    /// Gets Collection of IncidentCustomNotification objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentCustomNotificationCollection Get(IncidentCustomNotificationLoadSpan loadSpan)
    {
      // Validated before the provider is created; the using block disposes the provider when the
      // call returns or throws.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentCustomNotificationCollectionProvider collectionProvider = new IncidentCustomNotificationCollectionProvider())
        return collectionProvider.Get(loadSpan);
    }

    /// <summary>
    /// Gets collection of IncidentCustomNotification objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentCustomNotificationCollection Get(EntityQuery query, IncidentCustomNotificationLoadSpan loadSpan)
    {
      // The query is checked before the load span, so when both are null the exception names
      // "query".
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentCustomNotificationCollectionProvider collectionProvider = new IncidentCustomNotificationCollectionProvider())
        return collectionProvider.Get(query, loadSpan);
    }


    /// <summary>
    /// Gets Collection of IncidentCustomNotification objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    /// <param name="notificationEvent">Notification Event to get notifications for</param>
    public static IncidentCustomNotificationCollection GetForNotificationEvent(IncidentCustomNotificationLoadSpan loadSpan, IncidentNotifcationEvent notificationEvent)
    {
      // A new, unsaved IncidentCustomNotification is passed so the provider always gets a
      // notification object. Callers that need a particular notification taken into account must
      // use the three-argument overload.
      return GetForNotificationEvent(loadSpan, notificationEvent, new IncidentCustomNotification());
    }

    /// <summary>
    /// Gets Collection of IncidentCustomNotification objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    /// <param name="notificationEvent">Notification Event to get notifications for</param>
    /// <param name="notification">The notification is included since its the only way to determine
    /// if a test notification is being sent out since test notifications are a fake event</param>
    public static IncidentCustomNotificationCollection GetForNotificationEvent(IncidentCustomNotificationLoadSpan loadSpan, IncidentNotifcationEvent notificationEvent, IncidentCustomNotification notification)
    {
      // Only the load span is validated. notificationEvent and notification go to the provider
      // unchecked.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentCustomNotificationCollectionProvider collectionProvider = new IncidentCustomNotificationCollectionProvider())
        return collectionProvider.GetForNotificationEvent(loadSpan, notificationEvent, notification);
    }
  }
}

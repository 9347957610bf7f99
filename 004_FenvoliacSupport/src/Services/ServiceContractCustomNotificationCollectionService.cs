namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type ServiceContractCustomNotificationCollection.
	/// </summary>
	public class ServiceContractCustomNotificationCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private ServiceContractCustomNotificationCollectionService() {}

		/// <summary>
		/// Gets a collection of ServiceContractCustomNotifications in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractCustomNotificationLoadSpan"/>.</param>
		public static ServiceContractCustomNotificationCollection Get(ServiceContractCustomNotificationLoadSpan loadSpan)
		{
			// The load span is validated before a provider is constructed, so a rejected span
			// never opens one.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The using block disposes the provider on return and also when Get throws.
			using(ServiceContractCustomNotificationCollectionProvider provider = new ServiceContractCustomNotificationCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of ServiceContractCustomNotifications in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractCustomNotificationLoadSpan"/>.</param>
		public static ServiceContractCustomNotificationCollection Get(EntityQuery query, ServiceContractCustomNotificationLoadSpan loadSpan)
		{
			// The query is rejected before the load span is looked at, so with both null the
			// exception names query.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(ServiceContractCustomNotificationCollectionProvider provider = new ServiceContractCustomNotificationCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of ServiceContractCustomNotifications in the datasource matching the specified notification event with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractCustomNotificationLoadSpan"/>.</param>
		/// <param name="notificationEvent">The <see cref="ServiceContractNotificationEvent"/> to return notifications for. Cannot be <c>null</c>.</param>
		public static ServiceContractCustomNotificationCollection GetForNotificationEvent(ServiceContractCustomNotificationLoadSpan loadSpan, ServiceContractNotificationEvent notificationEvent)
		{
			// A new, empty notification is passed instead of null, so this path never hands the
			// three-argument overload a null notification. According to the parameter
			// documentation, that argument is meant for edits on a ServiceContractStatusHistory
			// event. Callers without such an edit use this overload.
			return GetForNotificationEvent(loadSpan, notificationEvent, new ServiceContractCustomNotification());
		}

		/// <summary>
		/// Gets a collection of ServiceContractCustomNotifications in the datasource matching the specified notification event with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractCustomNotificationLoadSpan"/>.</param>
		/// <param name="notificationEvent">The <see cref="ServiceContractNotificationEvent"/> to return notifications for. Cannot be <c>null</c>.</param>
		/// <param name="notification">A <see cref="ServiceContractCustomNotification"/> to include for edits on a <see cref="ServiceContractStatusHistory"/> event.</param>
		public static ServiceContractCustomNotificationCollection GetForNotificationEvent(ServiceContractCustomNotificationLoadSpan loadSpan, ServiceContractNotificationEvent notificationEvent, ServiceContractCustomNotification notification)
		{
			// Validation comes before the provider is constructed, the same order as in the other
			// Get overloads of this class.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(ServiceContractCustomNotificationCollectionProvider provider = new ServiceContractCustomNotificationCollectionProvider())
			{
				// The result is computed before the provider is disposed, and disposal happens
				// even if the provider throws.
				return provider.GetForNotificationEvent(loadSpan, notificationEvent, notification);
			}
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractCustomNotifications in the datasource.
		/// </summary>
		public static Int32 GetCount()
		{
			// A null query asks for the count of every notification. The overload below forwards
			// it without a null check.
			return GetCount(null);
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractCustomNotifications in the datasource matching the criteria.
		/// </summary>
        public static Int32 GetCount(EntityQuery query)
        {
			using(ServiceContractCustomNotificationCollectionProvider provider = new ServiceContractCustomNotificationCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
        }
	}
}

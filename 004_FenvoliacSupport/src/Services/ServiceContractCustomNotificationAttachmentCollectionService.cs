namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type ServiceContractCustomNotificationAttachmentCollection.
	/// </summary>
	public class ServiceContractCustomNotificationAttachmentCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private ServiceContractCustomNotificationAttachmentCollectionService() {}

		/// <summary>
		/// Gets a collection of ServiceContractCustomNotificationAttachments in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractCustomNotificationAttachmentLoadSpan"/>.</param>
		public static ServiceContractCustomNotificationAttachmentCollection Get(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// Every member is static and the constructor is private, so this class is used only
			// through these methods. The load span is checked before any provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The provider is disposed when the block is left, whether Get returns or throws. The
			// collection is produced before that disposal.
			using(ServiceContractCustomNotificationAttachmentCollectionProvider provider = new ServiceContractCustomNotificationAttachmentCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of ServiceContractCustomNotificationAttachments in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractCustomNotificationAttachmentLoadSpan"/>.</param>
		public static ServiceContractCustomNotificationAttachmentCollection Get(EntityQuery query, ServiceContractCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// The query is checked ahead of the load span, so when both arguments are null the
			// exception names query.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(ServiceContractCustomNotificationAttachmentCollectionProvider provider = new ServiceContractCustomNotificationAttachmentCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractCustomNotificationAttachments in the datasource.
		/// </summary>
		public static Int32 GetCount()
		{
			// Null means no filter. GetCount(EntityQuery) accepts null, unlike Get(EntityQuery,
			// loadSpan), which rejects it.
			return GetCount(null);
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractCustomNotificationAttachments in the datasource matching the criteria.
		/// </summary>
        public static Int32 GetCount(EntityQuery query)
        {
			using(ServiceContractCustomNotificationAttachmentCollectionProvider provider = new ServiceContractCustomNotificationAttachmentCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
        }
	}
}

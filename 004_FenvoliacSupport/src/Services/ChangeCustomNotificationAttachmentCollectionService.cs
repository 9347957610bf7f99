using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// ChangeCustomNotificationAttachmentCollection Services
	/// </summary>
	public class ChangeCustomNotificationAttachmentCollectionService : ServiceBase
    {
		/// <summary>
		/// Prevent Instantiation of ChangeCustomNotificationAttachmentCollectionService class
        /// </summary>
        private ChangeCustomNotificationAttachmentCollectionService() { }

		/// <summary>
		/// Get ChangeCustomNotificationAttachmentCollection of all ChangeCustomNotificationAttachments using the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeCustomNotificationAttachmentLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCustomNotificationAttachmentCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// Each call creates its own provider and disposes it on return or exception. The load
			// span is validated before the provider exists.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeCustomNotificationAttachmentCollectionProvider changeCustomNotificationAttachmentCollectionProvider = new ChangeCustomNotificationAttachmentCollectionProvider())
			{
				return changeCustomNotificationAttachmentCollectionProvider.Get(loadSpan);
			}
		}

        /// <summary>
		/// Get a filtered ChangeCustomNotificationAttachmentCollection using the specified load span.
        /// </summary>
		/// <param name="query">Filter used to apply criteria to the ChangeCustomNotificationAttachment Assembler.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeCustomNotificationAttachmentLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCustomNotificationAttachmentCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// The query is checked before the load span, so a null query is the error reported
			// when both are bad.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeCustomNotificationAttachmentCollectionProvider changeCustomNotificationAttachmentCollectionProvider = new ChangeCustomNotificationAttachmentCollectionProvider())
			{
				return changeCustomNotificationAttachmentCollectionProvider.Get(query, loadSpan);
            }
        }

		/// <summary>
		/// Gets the count of all ChangeCustomNotificationAttachments.
		/// </summary>
		public static int GetCount()
		{
			// Passes a null query to mean no filter; GetCount(EntityQuery) accepts null.
			return GetCount(null);
		}

		/// <summary>
		/// Gets the count of all filtered ChangeCustomNotificationAttachments.
		/// </summary>
		public static int GetCount(EntityQuery query)
		{
			// Counts take no load span, so no validation runs before the provider is created.
			using (ChangeCustomNotificationAttachmentCollectionProvider changeCustomNotificationAttachmentCollectionProvider = new ChangeCustomNotificationAttachmentCollectionProvider())
			{
				return changeCustomNotificationAttachmentCollectionProvider.GetCollectionCount(query);
			}
		}
	}
}

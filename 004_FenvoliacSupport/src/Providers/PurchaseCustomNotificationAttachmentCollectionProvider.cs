using System;
using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	#region PurchaseCustomNotificationAttachmentCollectionProvider Class

	/// <summary>
	/// Maps <see cref="Fenvolia.cSupport.Entities.PurchaseCustomNotificationAttachment"/> entities 
	/// to records in the <c>PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS</c> table in the database, and performs
	/// commands on them.
	/// </summary>
	internal class PurchaseCustomNotificationAttachmentCollectionProvider : Generated.PurchaseCustomNotificationAttachmentProviderBase
	{
		#region Custom Methods

		/// <summary>
		/// Loads attachments shaped only by the load span. This passes no query to LoadCollection;
		/// callers that need filtering use the overload below.
		/// </summary>
		internal PurchaseCustomNotificationAttachmentCollection Get(PurchaseCustomNotificationAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Null here stands for "no query". The query overload rejects null, so this is the
			// only way to load without one.
			return LoadCollection(loadSpan, null);
		}

		internal PurchaseCustomNotificationAttachmentCollection Get(EntityQuery query, PurchaseCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// The query is checked before the load span, so when both are null the
			// ArgumentNullException names "query".
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);				
		}
		#endregion
		#region DataDefinitions Class

		/// <summary>
		/// Contains declarations for columns in the <c>PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS</c> table.
		/// </summary>
		private class DataDefinitions : PurchaseCustomNotificationAttachmentProvider.DataDefinitions
		{
		}
		#endregion
	}
	#endregion
}

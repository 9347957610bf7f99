/*
 * Loads collections of change custom notification attachments, either by load span alone or by
 * load span narrowed with an entity query. Both overloads check their arguments and then pass to
 * the inherited LoadCollection.
 */
using System;

namespace Fenvolia.cSupport.Providers
{
	internal class ChangeCustomNotificationAttachmentCollectionProvider : Generated.ChangeCustomNotificationAttachmentProviderBase
	{
		#region Data Definitions
		private class DataDefinitions : ChangeCustomNotificationAttachmentProvider.DataDefinitions
		{

		}
		#endregion

		#region Internal Methods

		#region Get

		internal Entities.Collections.ChangeCustomNotificationAttachmentCollection Get(Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// The null query is what sets this overload apart from the query-based one.
			return LoadCollection(loadSpan, null);
		}


		internal Entities.Collections.ChangeCustomNotificationAttachmentCollection Get(EntityQuery query, Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// A null query is rejected here because null is the value the span-only overload
			// passes.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			return LoadCollection(loadSpan, query);
		}
		

		#endregion

		#endregion
	}
}

using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>Provides methods for fetching <see cref="ServiceContractCustomNotificationAttachmentCollection">entity collections</see>.</summary>
	internal class ServiceContractCustomNotificationAttachmentCollectionProvider : Fenvolia.cSupport.Providers.Generated.ServiceContractCustomNotificationAttachmentProviderBase
	{

		/// <summary>Retrieves <see cref="ServiceContractCustomNotificationAttachmentCollection">entities</see> from storage.</summary>
		/// <param name="loadSpan">Defines load spans to apply to the load operation.</param>
		/// <returns>An instance of the <see cref="ServiceContractCustomNotificationAttachmentCollection"/> class.</returns>
		internal Fenvolia.cSupport.Entities.Collections.ServiceContractCustomNotificationAttachmentCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Passing a null query loads every stored attachment; the cast types the null as
			// EntityQuery for the call.
			return base.LoadCollection(loadSpan, (EntityQuery)null);
		}

		/// <summary>Retrieves <see cref="ServiceContractCustomNotificationAttachmentCollection">entities</see> from storage using a custom query.</summary>
		/// <param name="query">Defines the custom query to use.</param>
		/// <param name="loadSpan">Defines load spans to apply to the load operation.</param>
		/// <returns>An instance of the <see cref="ServiceContractCustomNotificationAttachmentCollection"/> class.</returns>
		internal Fenvolia.cSupport.Entities.Collections.ServiceContractCustomNotificationAttachmentCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// A null query is refused here instead of passed on, because LoadCollection treats
			// null as no filter and would silently return every attachment.
			if (query == null)
				throw new ArgumentNullException("query");
			// The load span is checked only after the query, so a null query is reported first.
			ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, query);
		}

		private class DataDefinitions : ServiceContractCustomNotificationAttachmentProvider.DataDefinitions
		{
			public DataDefinitions() : base() { }
		}
	}
}

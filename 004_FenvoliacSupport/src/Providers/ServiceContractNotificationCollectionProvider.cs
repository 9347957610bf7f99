using System;
using System.ServiceModel;

using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides functionality to deal with <see cref="ServiceContractNotificationCollection"/> instances.
	/// </summary>
	internal class ServiceContractNotificationCollectionProvider : ServiceContractNotificationProviderBase
	{
		#region Methods and Overrided Methods

		/// <see cref="ServiceContractNotificationProviderBase"/>
		internal ServiceContractNotificationCollection Get(ServiceContractNotificationLoadSpan loadSpan)
		{
			// The load span is checked before any data is read; its errors report the name
			// loadSpan.
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query loads every queued notification. The cast fails at runtime if
			// LoadCollection returns any other collection type.
			return LoadCollection(loadSpan, null);
		}

		/// <see cref="ServiceContractNotificationProviderBase"/>
		internal ServiceContractNotificationCollection Get(EntityQuery query, ServiceContractNotificationLoadSpan loadSpan)
		{
			// A null query is rejected here because it would load every notification, which is
			// what the overload above does.
			if (query == null) {
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}
		#endregion

		/// <summary>
		/// This class introduces additional data definitions specific to the <see cref="ServiceContractNotificationCollection"/> class.
		/// </summary>
		private class DataDefinitions : ServiceContractNotificationProvider.DataDefinitions
		{
		}
	}
}

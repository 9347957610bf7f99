using System;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Collection-level reads for configuration item notifications; the table structure comes
	/// unchanged from ConfigurationItemNotificationProvider.
	/// </summary>
	internal class ConfigurationItemNotificationCollectionProvider : ConfigurationItemNotificationProviderBase
	{
		/// <summary>
		/// Data definitions that define the structure of the table the provider works with. 
		/// </summary>
		private new class DataDefinitions : ConfigurationItemNotificationProvider.DataDefinitions
		{
		}


		/// <summary>
		/// Loads without a query, unlike the overload below, so no WHERE filter is supplied.
		/// </summary>
		internal ConfigurationItemNotificationCollection Get(ConfigurationItemNotificationLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, null);
		}


		/// <summary>
		/// Retrieves a <see cref="ConfigurationItemNotificationCollection" /> using the given query and load span.
		/// </summary>
		/// <param name="query">Query for the WHERE clause.</param>
		/// <param name="loadSpan">Flags that indicate wich information should be loaded about the related entities.</param>
		/// <returns>A <see cref="ConfigurationItemNotificationCollection" /> that contains the retrieved <see cref="ConfigurationItemNotification" /> instances.</returns>
		internal ConfigurationItemNotificationCollection Get(EntityQuery query, ConfigurationItemNotificationLoadSpan loadSpan)
		{
			// A null query is rejected here; callers wanting every notification use the
			// one-argument overload instead.
			if (query == null)
			{
				throw new System.ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}
	}
}

/*
 * Loads collections of configuration item audit history records through helpers inherited from the
 * generated base provider. Both overloads validate their arguments and then hand the load span and
 * an optional query to LoadCollection.
 */
namespace Fenvolia.cSupport.Providers
{
	#region Namespaces

	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;

	#endregion

	/// <summary>
	/// Provides the CRUD functionality for working with <see ref="ConfigurationItemAuditHistoryCollection" /> business data collections.
	/// </summary>
	internal class ConfigurationItemAuditHistoryCollectionProvider : Fenvolia.cSupport.Providers.Generated.ConfigurationItemAuditHistoryProviderBase
	{
		#region Private Methods

		/// <summary>
		/// Derives from the single-entity provider's data definitions and adds no members of its
		/// own.
		/// </summary>
		private class DataDefinitions : ConfigurationItemAuditHistoryProvider.DataDefinitions {}

		#endregion

		public ConfigurationItemAuditHistoryCollectionProvider()
		{
		}

		#region Public Methods

		internal ConfigurationItemAuditHistoryCollection Get(ConfigurationItemAuditHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// No query is passed here, so this overload hands null to LoadCollection.
			return LoadCollection(loadSpan, null);
		}

		internal ConfigurationItemAuditHistoryCollection Get(EntityQuery query, ConfigurationItemAuditHistoryLoadSpan loadSpan)
		{
			if (query == null)
			{
				// A null query is rejected here, so LoadCollection gets null only from the
				// overload that takes just a load span.
				throw (new ArgumentNullException("query"));
			}
			// The query is checked before the load span, so a call with both arguments null
			// reports the query.
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}

		#endregion
	}
}

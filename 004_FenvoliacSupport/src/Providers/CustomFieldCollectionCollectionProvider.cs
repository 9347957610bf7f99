using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides functionality for interacting with CustomFieldCollectionCollection objects.
	/// </summary>
	internal class CustomFieldCollectionCollectionProvider : CustomFieldCollectionProviderBase
	{
		/// <summary>
		/// Returns the collction from the database matching the given load span.
		/// </summary>
		internal CustomFieldCollectionCollection Get(CustomFieldCollectionLoadSpan loadSpan, bool includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = null;

			// Including pending deletions passes a null query, so no filter is applied and the
			// default 30 timeout is used.
			if (!includePendingDeletion)
			{
				query = new EntityQuery();
				// Only rows whose PENDING_DELETION is not 1 are loaded.
				query.CustomWhereCondition = String.Format(" {0}.{1} != 1 ", CustomFieldCollectionProviderBase.DataDefinitionsBase.Table, CustomFieldCollectionProviderBase.DataDefinitionsBase.PendingDeletion);
			}

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Returns the collection from the database matching the given load span and entity query.
		/// </summary>
		internal CustomFieldCollectionCollection Get(EntityQuery query, CustomFieldCollectionLoadSpan loadSpan, bool includePendingDeletion)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			// The filter is appended to the caller's query, so the supplied query keeps the
			// pending-deletion condition after this call.
			if (!includePendingDeletion)
			{
				string pendingDeletionWhereCondition = String.Format(" {0}.{1} != 1 ", CustomFieldCollectionProviderBase.DataDefinitionsBase.Table, CustomFieldCollectionProviderBase.DataDefinitionsBase.PendingDeletion);

				if (query.CustomWhereCondition.Length > 0)
				{
					// Example: "NAME = @n" becomes "(NAME = @n) AND
					// CUSTOM_FIELD_COLLECTIONS.PENDING_DELETION != 1 ".
					query.CustomWhereCondition = String.Format("({0}) AND {1}", query.CustomWhereCondition, pendingDeletionWhereCondition);
				}
				else
				{
					query.CustomWhereCondition = pendingDeletionWhereCondition;
				}
			}

			return LoadCollection(loadSpan, query);
		}

		#region Data Definitions
		/// <summary>
		/// Contains constants for the underlying Table, Views, and 
		/// Stored Procedures in addition to their columns used by this provider.
		/// </summary>
		private class DataDefinitions : CustomFieldCollectionProvider.DataDefinitions
		{
		}
		#endregion Data Definitions
	}
}

/*
 * Loads ChangeAuditHistory collections through the base provider's LoadCollection in three ways:
 * with no query, with a caller-supplied EntityQuery, or filtered on the CHANGE_NUMBER column.
 * Every overload validates the load span before any loading happens. The change-number overload
 * registers a named parameter on the shared DataAccessService and clears it once loading ends.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class ChangeAuditHistoryCollectionProvider : ChangeAuditHistoryProviderBase
	{
		internal ChangeAuditHistoryCollection Get(ChangeAuditHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, null);
		}

		internal ChangeAuditHistoryCollection Get(EntityQuery query, ChangeAuditHistoryLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, query);
		}

		internal Fenvolia.cSupport.Entities.Collections.ChangeAuditHistoryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeAuditHistoryLoadSpan loadSpan, string changeNumber)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// Builds "CHANGE_NUMBER = @number", so the change number is bound as a parameter
			// rather than written into the SQL text.
			query.CustomWhereCondition = string.Format("{0} = @number", "CHANGE_NUMBER");
			try
			{
				DataAccessService.AddParameter("@number", DataDefinitions.ChangeNumberColumn, changeNumber);
				return base.LoadCollection(loadSpan, query);
			}
			finally
			{
				// Runs even when loading throws, so @number never stays registered for the next
				// command on the shared service.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Supplies ChangeNumberColumn at the AddParameter call by inheriting the column
		/// definitions of ChangeAuditHistoryProvider.
		/// </summary>
		private class DataDefinitions : ChangeAuditHistoryProvider.DataDefinitions
		{
			public DataDefinitions()
			{
			}
		}
	}
}

/*
 * Loads CustomerAuditHistory collections through the base provider's LoadCollection. Each Get
 * overload checks the load span first. The first passes no query, the second passes a
 * caller-supplied query, and the third builds a query that filters by customer with newest rows
 * first. That third overload binds its value as a parameter on DataAccessService before loading
 * and clears the parameters afterwards.
 */
using System;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class CustomerAuditHistoryCollectionProvider : Fenvolia.cSupport.Providers.Generated.CustomerAuditHistoryProviderBase
	{
		#region DataDefinitions
		private class DataDefinitions : CustomerAuditHistoryProvider.DataDefinitions {}
		#endregion
		#region load spanned overloads

		internal Fenvolia.cSupport.Entities.Collections.CustomerAuditHistoryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.CustomerAuditHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
		

			return base.LoadCollection(loadSpan, /* query */ null);
		}

		internal Fenvolia.cSupport.Entities.Collections.CustomerAuditHistoryCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.CustomerAuditHistoryLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
		

			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Returns a collection of CustomerAuditHistoryEntity instances that is
		/// filtered by a customer identifier, newest first.
		/// </summary>
		/// <param name="customerID">
		/// The customer identifier used to filter the results.
		/// </param>
		internal Fenvolia.cSupport.Entities.Collections.CustomerAuditHistoryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.CustomerAuditHistoryLoadSpan loadSpan, int customerID)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			EntityQuery query = new EntityQuery();
			// The formatted text is "CUSTOMER_AUDIT_HISTORY.ID_CUSTOMER = @customerID ORDER BY
			// CUSTOMER_AUDIT_HISTORY.DT_CREATED DESC ", so the ORDER BY only parses if this
			// condition ends the generated statement.
			query.CustomWhereCondition = String.Format("{0}.{1} = @customerID ORDER BY {0}.{2} DESC ", "CUSTOMER_AUDIT_HISTORY", "ID_CUSTOMER", "DT_CREATED");

			try
			{
				// The name must match the @customerID placeholder above, and it must be added
				// before LoadCollection runs the query.
				DataAccessService.AddParameter("@customerID", DataDefinitionsBase.CustomerIdentifierColumn, customerID);

				return base.LoadCollection(loadSpan, query);
			}
			finally
			{
				// This runs even when the load throws, so the customer parameter is never left
				// behind for the next command.
				DataAccessService.ClearParameters();
			}
		}

		#endregion
	}
}

/*
 * Loads collections of purchase audit history records through the base LoadCollection: without a
 * filter, with a caller's query, or for one purchase number. The purchase-number lookup builds its
 * own query and registers its value as a parameter on DataAccessService. It clears that parameter
 * afterwards, so it does not reach later commands.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    internal class PurchaseAuditHistoryCollectionProvider : PurchaseAuditHistoryProviderBase
    {
        internal PurchaseAuditHistoryCollection Get(PurchaseAuditHistoryLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            return this.LoadCollection(loadSpan, null);
        }

        internal PurchaseAuditHistoryCollection Get(EntityQuery query, PurchaseAuditHistoryLoadSpan loadSpan)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            this.ValidateLoadSpan(loadSpan, "loadSpan");

            return this.LoadCollection(loadSpan, query);
        }

        // used for the purchase history for a given purchase number
        internal PurchaseAuditHistoryCollection Get(PurchaseAuditHistoryLoadSpan loadSpan, String purchaseNumber)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();

            // The ORDER BY is appended to the where text, so the results come back newest
            // DT_CREATED first. Only the number is parameterised; the column names are fixed
            // literals.
            query.CustomWhereCondition = string.Format("{0} = @number ORDER BY {1} DESC",
                "PURCHASE_NUMBER", "DT_CREATED");

            try
            {
                this.DataAccessService.AddParameter("@number",
                    DataDefinitionsBase.PurchaseNumberColumn,
                    purchaseNumber);

                return this.LoadCollection(loadSpan, query);
            }
            finally
            {
                // Runs even when loading throws, so @number never stays behind for another
                // command.
                this.DataAccessService.ClearParameters();
            }
        }

        private class DataDefinitions : PurchaseAuditHistoryProvider.DataDefinitions
        {
        }
    }
}

#region using

using System;
using System.Data;
using System.Data.Sql;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;

#endregion using

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Strongly-typed collection provider.
    /// </summary>
    /// <remarks> 
    /// The Collection Provider is similar to the Entity Provider in that it encapsulates all data retrieval for a entity against the database. However, the 
    /// primary source for this data access is an IDataReader. The Collection provider creates an IDataReader through the Data Access Interface and then invokes 
    /// an "update" method to populate a strongly-typed <see cref="Fenvolia.cSupport.Entities.Collections.PurchaseCorrespondenceHistoryCollection"/> with entity objects.
    /// </remarks>
    internal class PurchaseCorrespondenceHistoryCollectionProvider : PurchaseCorrespondenceHistoryProviderBase
    {
        internal PurchaseCorrespondenceHistoryCollection Get(PurchaseCorrespondenceHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            return this.LoadCollection(loadSpan, null);
        }

        internal PurchaseCorrespondenceHistoryCollection Get(EntityQuery query, PurchaseCorrespondenceHistoryLoadSpan loadSpan)
        {
            // Unlike the overload taking only a load span, this one requires a query.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            return this.LoadCollection(loadSpan, query);
        }

        internal PurchaseCorrespondenceHistoryCollection Get(PurchaseCorrespondenceHistoryLoadSpan loadSpan, string purchaseNumber)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            // The ORDER BY rides inside the custom condition text, so any further filter must go
            // before it. Rows match PURCHASE_NUMBER and come newest first by DT_CREATED.
            query.CustomWhereCondition = string.Format("{0} = @number ORDER BY {1} DESC",
                "PURCHASE_NUMBER",
                "DT_CREATED");

            try
            {
                // The purchase number is bound as the @number parameter, never spliced into the
                // condition text.
                base.DataAccessService.AddParameter("@number", DataDefinitionsBase.PurchaseNumberColumn, purchaseNumber);

                return this.LoadCollection(loadSpan, query);
            }
            finally
            {
                // Runs even when the load throws, so @number is not left on the shared data access
                // service for the next command.
                base.DataAccessService.ClearParameters();
            }
        }

        private class DataDefinitions : PurchaseCorrespondenceHistoryProvider.DataDefinitions
        {
        }
    }
}

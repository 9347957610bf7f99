/*
 * Reads purchase approval history records as collections: each Get overload checks its load span,
 * then passes LoadCollection either no query, the caller's query, or a query built to match one
 * purchase number. The purchase-number overload binds its value through the shared
 * DataAccessService parameter list, which must be filled before LoadCollection runs and is emptied
 * afterwards.
 */
using System;
using System.Data.SqlClient;	
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    internal class PurchaseApprovalHistoryCollectionProvider : Generated.PurchaseApprovalHistoryProviderBase
    {
		#region Internal methods

        internal PurchaseApprovalHistoryCollection Get(PurchaseApprovalHistoryLoadSpan loadSpan)
	    {
		    ValidateLoadSpan(loadSpan, "loadSpan");	
		    return (LoadCollection(loadSpan, null));
	    }

	    internal PurchaseApprovalHistoryCollection Get(EntityQuery query, PurchaseApprovalHistoryLoadSpan loadSpan)
	    {
			// Unlike the first overload, this one rejects a null query instead of passing it on.
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");	
			return (LoadCollection(loadSpan, query));
	    }

		internal PurchaseApprovalHistoryCollection Get(PurchaseApprovalHistoryLoadSpan loadSpan, String purchaseNumber)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			
			// Produces "PURCHASE_NUMBER = @number ORDER BY DT_CREATED DESC", so the matching rows
			// come back newest first by creation time.
			query.CustomWhereCondition = string.Format("{0} = @number ORDER BY {1} DESC", "PURCHASE_NUMBER", "DT_CREATED");

			try
			{
				DataAccessService.AddParameter
					(
						"@number", 
						DataDefinitionsBase.PurchaseNumberColumn, 
						purchaseNumber
					);

				return (LoadCollection(loadSpan, query));
			}
			finally
			{
				// This runs whether loading succeeds or throws, so @number never carries over into
				// a later command on the same service.
				DataAccessService.ClearParameters();
			}
		}


		#endregion

		#region Internal classes

        /// <summary>
        /// Represents the schema meta-data for the PurchaseApprovalHistory database table.
        /// </summary>
        private class DataDefinitions : PurchaseApprovalHistoryProvider.DataDefinitions
        {
            #region Construction

            /// <summary>
            /// Initializes a new instance of the <see cref="DataDefinitions" /> class.
            /// </summary>
            public DataDefinitions()
                : base()
            {
            }

            #endregion
        }

		#endregion
    }
}

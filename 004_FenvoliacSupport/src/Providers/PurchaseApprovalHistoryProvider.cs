/*
 * Removes one purchase approval history row by its identifier. It uses the shared
 * DataAccessService parameter list, which is filled before the command runs and emptied
 * afterwards. The nested DataDefinitions class is the base that the collection provider's own
 * definitions class derives from.
 */
using System.Data;
using System.Data.SqlClient;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    internal class PurchaseApprovalHistoryProvider : Generated.PurchaseApprovalHistoryProviderBase
    {
		#region Internal methods

        internal void Delete(PurchaseApprovalHistory purchaseApprovalHistory)
	    {
		    ValidateEntity(purchaseApprovalHistory, "purchaseApprovalHistory");

		    string commandText="DELETE FROM PURCHASE_APPROVAL_HISTORY WHERE ID = @identifier";

		    try
		    {
							// The identifier is sent as a bound parameter rather than joined into
							// the command text.
							DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseApprovalHistory.Identifier);
		
			    DataAccessService.Execute(CommandType.Text, commandText.ToString());

		    }
		    finally
		    {
			    // Clearing in finally keeps @identifier from lingering when Execute throws.
			    DataAccessService.ClearParameters();
		    }
	    }

		#endregion

		#region Internal classes

        /// <summary>
        /// Represents the schema meta-data for the PurchaseApprovalHistory database table.
        /// </summary>
        internal class DataDefinitions : DataDefinitionsBase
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

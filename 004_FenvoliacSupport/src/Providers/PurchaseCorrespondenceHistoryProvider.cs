#region using

using System;
using System.Data;
using System.Data.Sql;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;

#endregion using

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Strongly-typed entity provider.
    /// </summary>
    /// <remarks> 
    /// The Entity Provider is the primary interface to the data tier and all entity objects use this service to retrieve and persist 
    /// entity objects. This provider is <b>thread-safe</b> for use in stateless applications.
    /// </remarks>
    internal class PurchaseCorrespondenceHistoryProvider : PurchaseCorrespondenceHistoryProviderBase
    {
        internal void Delete(PurchaseCorrespondenceHistory purchaseCorrespondenceHistory)
        {
            // Validation comes before any parameter is added, so a rejected entity leaves nothing
            // to clear.
            ValidateEntity(purchaseCorrespondenceHistory, "purchaseCorrespondenceHistory");

            String SQLString = "DELETE FROM PURCHASE_CORRESPONDENCE_HISTORY WHERE ID = @identifier";

            try
            {
                // The identifier is bound as a parameter rather than written into the SQL text.
                base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseCorrespondenceHistory.Identifier);
                base.DataAccessService.Execute(CommandType.Text, SQLString.ToString());
            }
            finally
            {
                // Runs even when Execute throws, so @identifier is not left on the shared data
                // access service for a later command.
                base.DataAccessService.ClearParameters();
            }
        }

        /// <remarks/>
        internal class DataDefinitions : DataDefinitionsBase
        {
            #region Ctor
            /// <remarks/>
            public DataDefinitions()
            {
            }
            #endregion Ctor
        }
    }
}

#region using
using System.Data;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
#endregion

namespace Fenvolia.cSupport.Providers
{
  /// <summary>
  /// The Provider class for Business Entity PurchaseWorkHistory.
  /// This is a "bridge" table (reponsible for binding together varied data "likes").
  /// </summary>
  internal class PurchaseWorkHistoryProvider : PurchaseWorkHistoryProviderBase
  {
    #region Define methods

        #region Delete()

        /// <summary>
        /// Deletes named PurchaseWorkHistory entity from the store.
        /// </summary>
        /// <param name="purchaseWorkHistory">
        /// The entity to delete.
        /// </param>
        internal void Delete( PurchaseWorkHistory purchaseWorkHistory )
        {
          // The entity is checked before any parameter is added, so a rejected entity leaves no
          // state behind.
          ValidateEntity( purchaseWorkHistory, "purchaseWorkHistory" );
  
          string sql =  
            "DELETE FROM PURCHASE_WORK_HISTORY WHERE ID = @identifier";
          
          try
          {
            // The identifier is bound as a parameter rather than joined into the SQL text.
            DataAccessService.AddParameter( "@identifier", DataDefinitions.IdentifierColumn, purchaseWorkHistory.Identifier );
            DataAccessService.Execute( CommandType.Text, sql.ToString() );
  
          }
          finally
          {
            // This runs even when Execute throws, so "@identifier" never leaks into a later
            // command.
            DataAccessService.ClearParameters();
          }
        }
    #endregion


    #endregion

    #region UDA: DataDefinitions class

    /// <summary>
    /// Internal so that the collection provider can derive from it.
    /// </summary>
    internal class DataDefinitions : PurchaseWorkHistoryProviderBase.DataDefinitionsBase
    {

      #region Constructor: DataDefinitions()

      public DataDefinitions()
      {
      }

      #endregion
    }

    #endregion

  }
}

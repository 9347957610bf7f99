#region using
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
#endregion

namespace Fenvolia.cSupport.Providers
{
  /// <summary>
  /// The Provider class for Business Entity PurchaseWorkHistoryCollection.
  /// This Business Entity Collection queries the PURCHASE_WORK_HISTORY bridge table and represents 
  /// the Work orders aggregated using PO's as the basis.
  /// </summary>
  internal class PurchaseWorkHistoryCollectionProvider : PurchaseWorkHistoryProviderBase
  {
    #region Define methods

    /// <summary>
    /// Retrieve all possible PurchaseWorkHistoryCollection entities using the LoadSpan.
    /// When the LoadSpan de/selects lazy loaded properties, this method will eager load
    /// all the child PurchaseWorkHistoryCollection items as well.
    /// </summary>
    /// <param name="loadSpan">
    /// Defines the depth to which child entities are eager loaded.
    /// </param>
    /// <returns>PurchaseWorkHistoryCollection Collection.</returns>
    internal PurchaseWorkHistoryCollection Get(PurchaseWorkHistoryLoadSpan loadSpan)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      // A null query means no filter, so every row in the table is loaded.
      return LoadCollection(loadSpan, null);
    }

    /// <summary>
    /// Retrieve all possible PurchaseWorkHistoryCollection entities using the customized Query.
    /// When the LoadSpan de/selects lazy loaded properties, this method will eager load
    /// all the child PurchaseWorkHistoryCollection items as well.
    /// </summary>
    /// <param name="query">EntityQuery</param>
    /// <param name="loadSpan">
    /// Defines the depth to which child entities are eager loaded.
    /// </param>
    /// <returns>PurchaseWorkHistoryCollection Collection.</returns>
    internal PurchaseWorkHistoryCollection Get( EntityQuery query,
                                                        PurchaseWorkHistoryLoadSpan loadSpan )
    {
      // Only this overload rejects null, because the loadSpan-only overload already uses a null
      // query to mean "load everything".
      if( query == null )
      {
        throw new ArgumentNullException( "query" );
      }

      ValidateLoadSpan( loadSpan, "loadSpan" );

      return LoadCollection( loadSpan, query );
    }

    /// <summary>
    /// Queries for PurchaseWorkHistory for a specific purchase number
    /// </summary>
    internal PurchaseWorkHistoryCollection Get(PurchaseWorkHistoryLoadSpan loadSpan , string purchaseNumber)
    {
      ValidateLoadSpan( loadSpan, "loadSpan" );
      EntityQuery query = new EntityQuery();
      // Only the value goes through a parameter; the column names are fixed text. The ORDER BY is
      // carried inside the condition text so the newest DT_CREATED rows come first.
      query.CustomWhereCondition = string.Format( "{0} = @number ORDER BY {1} DESC",
                                        "PURCHASE_NUMBER",
                                        "DT_CREATED"
                                        );
      
      try
      {
        // The name must match "@number" in the condition text. The parameter sits on the shared
        // DataAccessService until it is cleared below.
        DataAccessService.AddParameter( "@number", DataDefinitions.PurchaseNumberColumn ,  purchaseNumber );
        return LoadCollection( loadSpan, query );
      }
      finally
      {
        // This runs even when the load throws, so "@number" never carries over into the next
        // command.
        DataAccessService.ClearParameters();
      }
    }

    #endregion

    #region UDA: DataDefinitions class

    /// <summary>
    /// Inherits the column definitions, including PurchaseNumberColumn, from
    /// PurchaseWorkHistoryProvider.
    /// </summary>
    private class DataDefinitions : PurchaseWorkHistoryProvider.DataDefinitions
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

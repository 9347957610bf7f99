using System.Collections.Generic; 

using Fenvolia.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Collections.ObjectModel;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Service used to make single calls to data layer to handle processing around entity collections.
  /// </summary>
  public class HistoryCollectionService
  {
    /// <summary>
    /// Only static members are used. Unlike the other services, this class does not derive from
    /// ServiceBase and validates nothing before calling the provider.
    /// </summary>
    private HistoryCollectionService()
    { 
    }

    /// <summary>
    /// Gets Collection of IHistoryContainer (Wrapper objects that can contain IncidentCorrespondenceHistory or CallbackHistory objects) 
    /// </summary>
    public static List<IHistoryContainer> Get(int identifier, string number, SupportedHistoryEntities historyEntityType, HistoryTypes historyTypes, int startRowIndex,
      int maximumRows)
    {
      // startRowIndex and maximumRows are passed through unchanged for paging.
      using (HistoryCollectionProvider collectionProvider = new HistoryCollectionProvider())
        return collectionProvider.Get(identifier, number, historyEntityType, historyTypes, startRowIndex, maximumRows);
    }

    /// <summary>
    /// Count of number of history items
    /// </summary>
    public static int GetCount(int identifier, string number, SupportedHistoryEntities historyEntityType, HistoryTypes historyTypes)
    {
      // Takes the same filter arguments as Get, without the paging ones.
      using (HistoryCollectionProvider collectionProvider = new HistoryCollectionProvider())
        return collectionProvider.GetCount(identifier, number, historyEntityType, historyTypes);
    }
  }
}

/*
 * Plain data holder for one service catalog search result, with no logic beyond get and set. It
 * carries a name, service and request ids, a thumbnail id, a total count and an access flag.
 */
namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// Object to hold the service catalog search item.
  /// </summary>
  public class ServiceCatalogSearchItem
  {
    #region Properties
    private string _name = string.Empty;
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    private int _serviceID = 0;
    public int ServiceID
    {
      get { return _serviceID; }
      set { _serviceID = value; }
    }

    private int _serviceRequestID = 0;
    public int ServiceRequestID
    {
      get { return _serviceRequestID; }
      set { _serviceRequestID = value; }
    }

    /// <summary>
    /// Defaults to 0, as the other ids do, until it is set.
    /// </summary>
    private int _thumbnailID = 0;
    public int ThumbnailIdentifier
    {
      get { return _thumbnailID; }
      set { _thumbnailID = value; }
    }

    private int _totalCount = 0;
    /// <summary>
    /// A separate settable value on each item; nothing here computes it.
    /// </summary>
    public int TotalCount
    {
      get { return _totalCount; }
      set { _totalCount = value; }
    }

    private bool _customerHasNoAccess = false;
    public bool CustomerHasNoAccess
    {
      get { return _customerHasNoAccess; }
      set { _customerHasNoAccess = value; }
    }
    #endregion
  }
}

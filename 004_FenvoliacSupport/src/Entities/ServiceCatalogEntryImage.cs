/*
 * Image attached to a service catalog entry. Its constructors choose the load span, and an
 * explicit cast builds one from the web-service image.
 */
namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// Summary description for ServiceCatalogEntryImage.
  /// </summary>
  public class ServiceCatalogEntryImage : Fenvolia.cSupport.Entities.Generated.ServiceCatalogEntryImageBase
  {
    #region Constructors
    public ServiceCatalogEntryImage()
      : base(0)
    {

    }

    public ServiceCatalogEntryImage(int identifier)
      : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryImageLoadSpan(false))
    {

    }

    public ServiceCatalogEntryImage(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryImageLoadSpan serviceCatalogEntryImageLoadSpan)
      : base(identifier, serviceCatalogEntryImageLoadSpan)
    {

    }
    #endregion

    #region Casting Operators
    /// <summary>
    /// Copies only Identifier and ImageData. The single-argument constructor gives the instance a
    /// new load span built with false.
    /// </summary>
    public static explicit operator Entities.ServiceCatalogEntryImage(Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntryImage webServiceServiceCatalogEntryImage)
    {
      Entities.ServiceCatalogEntryImage serviceCatalogImage = new Entities.ServiceCatalogEntryImage(webServiceServiceCatalogEntryImage.Identifier);
      serviceCatalogImage.ImageData = webServiceServiceCatalogEntryImage.ImageData;

      return serviceCatalogImage;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Adds nothing beyond the base read-only handling.
    /// </summary>
    internal override void SetReadOnly()
    {
      base.SetReadOnly();
    }
    #endregion
  }
}

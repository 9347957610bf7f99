using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// Represents a Location: Represents a Location
  /// </summary>
  public class Location : LocationBase
  {
    #region Constructors

    /// <summary>
    /// Constructor for an instance of a new, unsaved Location.
    /// </summary>
    public Location() : base(0) { }

    /// <summary>
    /// Constructor for an instance of an existing Location.
    /// </summary>
    public Location(int identifier) : base(identifier, new LocationLoadSpan(false)) { }

    /// <summary>
    /// Lets the caller pass a span that chooses which fields to fetch up front.
    /// </summary>
    public Location(int identifier, LocationLoadSpan locationLoadSpan)
      : base(identifier, locationLoadSpan) { }
    #endregion

    /// <summary>
    /// Only Identifier and Name are copied. All other fields are left unset.
    /// </summary>
    public static explicit operator Location(Fenvolia.cSupport.WebServices.Entities.Location webServiceLocation)
    {
      return new Location(webServiceLocation.Identifier)
      {
        Name = webServiceLocation.Name,
      };
    }

    public static explicit operator Location(Fenvolia.cSupport.Api.Entities.Location apiLocation)
    {
      return new Location(apiLocation.Identifier)
      {
        Name = apiLocation.Name
      };
    }

    internal override void SetReadOnly()
    {
      base.SetReadOnly();
    }

    /// <summary>
    /// Requests Name in the span before reading it, so any fill of this entity includes it.
    /// </summary>
    public override string ToString()
    {
      LoadSpan.Name.Load = true;
      return this.Name;
    }
  }
}

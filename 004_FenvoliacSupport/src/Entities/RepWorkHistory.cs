/*
 * Represents one rep work-history entry and can be built from the API entity through an explicit
 * conversion. For IHistoryContainer users it reports a fixed HistoryType of 2.
 */
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// Represents a RepWorkHistory: Represents an entry in the RepWorkHistory resource
  /// </summary>
  public class RepWorkHistory : RepWorkHistoryBase, IHistoryContainer
  {
    #region Constructors

    /// <summary>
    /// Constructor for an instance of a new, unsaved RepWorkHistory.
    /// </summary>
    public RepWorkHistory() : base(0) { }

    /// <summary>
    /// Constructor for an instance of an existing RepWorkHistory.
    /// </summary>
    public RepWorkHistory(int identifier) : base(identifier, new RepWorkHistoryLoadSpan(false)) { }

    /// <summary>
    /// Lets the caller supply a load span, instead of the default one that requests no properties.
    /// </summary>
    public RepWorkHistory(int identifier, RepWorkHistoryLoadSpan repWorkHistoryLoadSpan)
      : base(identifier, repWorkHistoryLoadSpan) { }
    #endregion

    #region Methods
    public int HistoryType
    {
      get
      {
        return 2;
      }
    }
    #endregion

    /// <summary>
    /// Copies four scalar fields, then replaces the owner and owner group with stubs that carry
    /// only an identifier. A missing object, or an identifier of zero or less, gives null; for
    /// example, an Owner with Identifier 0 becomes a null Owner.
    /// </summary>
    public static explicit operator RepWorkHistory(Api.Entities.RepWorkHistory apiRepWorkHistory)
    {
      // The identifier constructor is used, so the result counts as an existing entry with a
      // default load span.
      RepWorkHistory repWorkHistory = new RepWorkHistory(apiRepWorkHistory.Identifier);
      repWorkHistory.CreatedDate = apiRepWorkHistory.CreatedDate;
      repWorkHistory.Entry = apiRepWorkHistory.Entry;
      repWorkHistory.IncidentNumber = apiRepWorkHistory.IncidentNumber;
      repWorkHistory.TimeWorked = apiRepWorkHistory.TimeWorked;

      if (apiRepWorkHistory.Owner != null && apiRepWorkHistory.Owner.Identifier > 0)
      {
        repWorkHistory.Owner = new SupportRepresentative(apiRepWorkHistory.Owner.Identifier);
      }
      else
      {
        repWorkHistory.Owner = null;
      }

      if (apiRepWorkHistory.OwnerGroup != null && apiRepWorkHistory.OwnerGroup.Identifier > 0)
      {
        repWorkHistory.OwnerGroupIdentifier = new Group(apiRepWorkHistory.OwnerGroup.Identifier);
      }
      else
      {
        repWorkHistory.OwnerGroupIdentifier = null;
      }
      return repWorkHistory;
    }

    internal override void SetReadOnly()
    {
      base.SetReadOnly();
    }

    public override string ToString()
    {
      return Entry;
    }
  }
}

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// Represents a ServiceLevelAgreementMatrixEmergencyEntry: Represents an entry in the ServiceLevelAgreementMatrix Emergency table
  /// </summary>
  public class ServiceLevelAgreementMatrixEmergencyEntry : ServiceLevelAgreementMatrixEmergencyEntryBase
  {
    #region ServiceLevelAgreementMatrixEmergencyEntry Members 

    #region Instance Members
    #endregion

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor for an instance of a new, unsaved ServiceLevelAgreementMatrixEmergencyEntry.
    /// </summary>
    public ServiceLevelAgreementMatrixEmergencyEntry() : base(0) { }

    /// <summary>
    /// Constructor for an instance of an existing ServiceLevelAgreementMatrixEmergencyEntry.
    /// </summary>
    public ServiceLevelAgreementMatrixEmergencyEntry(int identifier) : base(identifier, new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(false)) { }

    /// <summary>
    /// Takes a caller-built span, so the fields to fetch can be chosen before the first read.
    /// </summary>
    public ServiceLevelAgreementMatrixEmergencyEntry(int identifier, ServiceLevelAgreementMatrixEmergencyEntryLoadSpan serviceLevelAgreementMatrixEmergencyEntryLoadSpan)
      : base(identifier, serviceLevelAgreementMatrixEmergencyEntryLoadSpan) { }
    #endregion

    /// <summary>
    /// Adds nothing beyond the base. This entity holds no child collections of its own to lock.
    /// </summary>
    internal override void SetReadOnly()
    {
      base.SetReadOnly();
    }
  }
}

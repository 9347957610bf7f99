/*
 * Records which parts of a service level agreement matrix should be loaded. It adds one lazily
 * created child span for the emergency entries to the generated base. LoadProperties is true when
 * either the base or that child asks for loading, and Merge folds another span's emergency-entry
 * request into this one after the base merge.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
  public class ServiceLevelAgreementMatrixLoadSpan : ServiceLevelAgreementMatrixLoadSpanBase
  {
    /// <summary>
    /// Stays null until the EmergencyEntries getter first runs.
    /// </summary>
    private ServiceLevelAgreementMatrixEmergencyEntryLoadSpan emergencyEntries;

    #region ServiceLevelAgreementMatrixLoadSpan Load Spans

    /// <summary>
    /// Created on first access with no properties requested and this span as its parent, so this
    /// property never returns null.
    /// </summary>
    public ServiceLevelAgreementMatrixEmergencyEntryLoadSpan EmergencyEntries
    {
      get
      {
        if (emergencyEntries == null)
        {
          emergencyEntries = new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(false, this);
        }
        return emergencyEntries;
      }
    }
    #endregion

    /// <summary>
    /// Public constructors chain to the internal one with a null parent, so they build a root span.
    /// </summary>
    public ServiceLevelAgreementMatrixLoadSpan() : this(false, null) { }

    public ServiceLevelAgreementMatrixLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

    internal ServiceLevelAgreementMatrixLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
      : base(loadAllProperties, instantiatingLoadSpan) { }

    /// <summary>
    /// Only the base copy runs here: the emergency-entry child is not cloned, so a copy gets a
    /// fresh, unrequested child on first access.
    /// </summary>
    internal ServiceLevelAgreementMatrixLoadSpan(ServiceLevelAgreementMatrixLoadSpan loadSpan)
      : base(loadSpan)
    {
    }

    internal override bool LoadProperties
    {
      // Reading EmergencyEntries here creates the child span if it does not exist yet.
      get { return (base.LoadProperties || EmergencyEntries.Load); }
    }

    public bool IsDirty
    {
      get { return base.IsBaseDirty || EmergencyEntries.State.Equals(LoadSpanState.Dirty); }
    }

    private bool IsBaseDirty
    {
      get { return true; }
    }

    internal override void Merge(ServiceLevelAgreementMatrixLoadSpan loadSpan)
    {
      base.Merge(loadSpan);

      // Merging only happens when the other span requested emergency entries. Reading the property
      // creates that span's child if it was missing.
      if (loadSpan.EmergencyEntries.Load)
      {
        EmergencyEntries.Merge(loadSpan.EmergencyEntries);
      }
    }

    public override void LoadAllProperties()
    {
      base.LoadAllProperties();
    }
  }
}

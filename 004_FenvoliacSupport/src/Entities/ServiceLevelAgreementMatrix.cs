using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// Represents a ServiceLevelAgreementMatrix: Represents a service level agreement matrix which is a way of describing the response time of an urgency/impact scenario.
  /// </summary>
  public class ServiceLevelAgreementMatrix : ServiceLevelAgreementMatrixBase
  {
    #region ServiceLevelAgreementMatrix Members 

    #region Instance Members
    /// <summary>
    /// Null until first read or set. The getter creates it on demand.
    /// </summary>
    private ServiceLevelAgreementMatrixEmergencyEntryCollection emergencyEntries;
    #endregion

    #region Has-Many Relationship Instance Collections
    public ServiceLevelAgreementMatrixEmergencyEntryCollection EmergencyEntries
    {
      get
      {
        // Uses the same rule as other lazy properties: fetch only for a saved entity that is not
        // being loaded and whose entries are still unloaded.
        if (!IsLoading && !IsNew && LoadSpan.EmergencyEntries.State.Equals(LoadSpanState.Unloaded))
        {
          if (!LoadSpan.EmergencyEntries.Load)
          {
            LogLazyLoad();
            LoadSpan.EmergencyEntries.Load = true;
          }
          ServiceLevelAgreementMatrixService.Fill(this);
        }

        if (emergencyEntries == null)
        {
          emergencyEntries = new ServiceLevelAgreementMatrixEmergencyEntryCollection();
          // The new collection's span is merged into this entity's child span and then replaced by
          // it. Both then share one span, so requests made through either side reach the same
          // fetch.
          LoadSpan.EmergencyEntries.Merge(emergencyEntries.LoadSpan);
          emergencyEntries.LoadSpan = LoadSpan.EmergencyEntries;
          // Entries are always read-only here. The collection itself becomes read-only only when
          // this entity is.
          emergencyEntries.IsListItemsReadOnly = true;

          if (IsReadOnly)
          {
            emergencyEntries.IsReadOnly = true;
          }
        }
        return emergencyEntries;
      }
      set
      {
        VerifyIsEditable();
        var tmpValue = value;
        if (IsLoading)
        {
          LoadSpan.EmergencyEntries.SetState(LoadSpanState.Loaded);
        }
        else if (LoadSpan.EmergencyEntries.State.Equals(LoadSpanState.Unloaded) || emergencyEntries != tmpValue)
        {
          // Dirty when never loaded or a different collection is assigned. Reassigning the same
          // instance keeps the state.
          LoadSpan.EmergencyEntries.SetState(LoadSpanState.Dirty);
        }

        emergencyEntries = tmpValue;
        // Null may be assigned; the next read then creates a fresh empty collection.
        if (emergencyEntries != null)
        {
          // When the span is already shared, merging again would only merge it with itself.
          if (emergencyEntries.LoadSpan != LoadSpan.EmergencyEntries)
          {
            LoadSpan.EmergencyEntries.Merge(emergencyEntries.LoadSpan);
            emergencyEntries.LoadSpan = LoadSpan.EmergencyEntries;
          }

          emergencyEntries.IsListItemsReadOnly = true;

          if (IsReadOnly)
          {
            emergencyEntries.IsReadOnly = true;
          }
        }
      }
    }
    #endregion

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor for an instance of a new, unsaved ServiceLevelAgreementMatrix.
    /// </summary>
    public ServiceLevelAgreementMatrix() : base(0) { }

    /// <summary>
    /// Constructor for an instance of an existing ServiceLevelAgreementMatrix.
    /// </summary>
    public ServiceLevelAgreementMatrix(int identifier) : base(identifier, new ServiceLevelAgreementMatrixLoadSpan(false)) { }

    public ServiceLevelAgreementMatrix(int identifier, ServiceLevelAgreementMatrixLoadSpan serviceLevelAgreementMatrixLoadSpan)
      : base(identifier, serviceLevelAgreementMatrixLoadSpan) { }
    #endregion

    internal override void SetReadOnly()
    {
      base.SetReadOnly();

      // Do not set ListItemsReadOnly to true, since people will be doing Add()s to the contained collection when
      // editing an entity.
      if (emergencyEntries != null) emergencyEntries.IsReadOnly = true;
    }
  }
}

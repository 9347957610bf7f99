using System.Collections;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// Represents a ServiceLevelAgreement: Represents a service level agreement which designates response times.
  /// </summary>
  public class ServiceLevelAgreement : ServiceLevelAgreementBase, IBusinessHoursEntity
  {
    #region Constructors

    /// <summary>
    /// Constructor for an instance of a new, unsaved ServiceLevelAgreement.
    /// </summary>
    public ServiceLevelAgreement() : base(0) { }

    /// <summary>
    /// Constructor for an instance of an existing ServiceLevelAgreement.
    /// </summary>
    public ServiceLevelAgreement(int identifier) : base(identifier, new ServiceLevelAgreementLoadSpan(false)) { }

    /// <summary>
    /// Lets the caller pass a span that chooses which fields to fetch up front.
    /// </summary>
    public ServiceLevelAgreement(int identifier, ServiceLevelAgreementLoadSpan serviceLevelAgreementLoadSpan)
      : base(identifier, serviceLevelAgreementLoadSpan) { }

    #endregion

    /// <summary>
    /// Null until first read or set. The getter then substitutes an empty list.
    /// </summary>
    private ArrayList blockedDates;

    public ArrayList BlockedDates
	  {
      get
      {
        // Fetches only for a saved entity that is not being loaded and whose dates are still
        // unloaded. New entities and loads in progress skip the fetch.
        if (!IsLoading && !IsNew && LoadSpan.BlockedDates.State.Equals(LoadSpanState.Unloaded))
        {
          // LogLazyLoad runs only when nothing requested the dates beforehand. An explicit earlier
          // request fetches without logging.
          if (!LoadSpan.BlockedDates.Load)
          {
            LogLazyLoad();
            LoadSpan.BlockedDates.Load = true;
          }
          ServiceLevelAgreementService.Fill(this);
        }

        // Never returns null. An entity with no dates gets an empty list, and that list is kept
        // for later reads.
        if (blockedDates == null)
        {
          blockedDates = new ArrayList();
        }
        return blockedDates;
      }
      set
      {
        // Checked before any load state is changed.
        VerifyIsEditable();
        ArrayList tmpValue = value;
        // A value assigned during a load counts as fetched, not as an edit.
        if (IsLoading)
        {
          LoadSpan.BlockedDates.SetState(LoadSpanState.Loaded);
        }
        else if (LoadSpan.BlockedDates.State.Equals(LoadSpanState.Unloaded) || blockedDates != tmpValue)
        {
          // Marked dirty when the dates were never loaded or a different list is assigned.
          // Reassigning the same list, or changing its contents in place, leaves the state as it
          // is.
          LoadSpan.BlockedDates.SetState(LoadSpanState.Dirty);
        }

        // Null is stored as given; the next read then returns a new empty list.
        blockedDates = tmpValue;
      }
    }

    #region Computed Properties
    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool LowPriorityWarningEnabled
    {
      // A warning is on only for a strictly positive interval. Zero and negative values both mean
      // off: 30 gives true, 0 or -5 gives false.
      get { return LowPriorityWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool LowPriorityIncrementEnabled
    {
      // Increments follow the same rule on the threshold: on only when it is above 0.
      get { return LowPriorityThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool MediumPriorityWarningEnabled
    {
      // Every priority pair below uses this rule, each with its own interval and threshold, so
      // each one is switched off separately.
      get { return MediumPriorityWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool MediumPriorityIncrementEnabled
    {
      get { return MediumPriorityThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool HighPriorityWarningEnabled
    {
      get { return HighPriorityWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool HighPriorityIncrementEnabled
    {
      get { return HighPriorityThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool EmergencyPriorityWarningEnabled
    {
      get { return EmergencyPriorityWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool EmergencyPriorityIncrementEnabled
    {
      get { return EmergencyPriorityThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool FirstAutoRouteWarningEnabled
    {
      // Auto-route pairs use the same test. The interval enables the warning, and the threshold
      // enables the route itself.
      get { return FirstAutoRouteWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool FirstAutoRouteEnabled
    {
      get { return FirstAutoRouteThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool SecondAutoRouteWarningEnabled
    {
      get { return SecondAutoRouteWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool SecondAutoRouteEnabled
    {
      get { return SecondAutoRouteThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool ThirdAutoRouteWarningEnabled
    {
      get { return ThirdAutoRouteWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool ThirdAutoRouteEnabled
    {
      get { return ThirdAutoRouteThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool FourthAutoRouteWarningEnabled
    {
      get { return FourthAutoRouteWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool FourthAutoRouteEnabled
    {
      get { return FourthAutoRouteThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool ChangeLowPriorityWarningEnabled
    {
      // The Change pairs mirror the ones above but read their own values. A 0 in one set never
      // disables the matching entry in the other.
      get { return ChangeLowPriorityWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool ChangeLowPriorityIncrementEnabled
    {
      get { return ChangeLowPriorityThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool ChangeMediumPriorityWarningEnabled
    {
      get { return ChangeMediumPriorityWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool ChangeMediumPriorityIncrementEnabled
    {
      get { return ChangeMediumPriorityThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool ChangeHighPriorityWarningEnabled
    {
      get { return ChangeHighPriorityWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool ChangeHighPriorityIncrementEnabled
    {
      get { return ChangeHighPriorityThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool ChangeEmergencyPriorityWarningEnabled
    {
      get { return ChangeEmergencyPriorityWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool ChangeEmergencyPriorityIncrementEnabled
    {
      get { return ChangeEmergencyPriorityThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool ChangeFirstAutoRouteWarningEnabled
    {
      get { return ChangeFirstAutoRouteWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool ChangeFirstAutoRouteEnabled
    {
      get { return ChangeFirstAutoRouteThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool ChangeSecondAutoRouteWarningEnabled
    {
      get { return ChangeSecondAutoRouteWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool ChangeSecondAutoRouteEnabled
    {
      get { return ChangeSecondAutoRouteThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool ChangeThirdAutoRouteWarningEnabled
    {
      get { return ChangeThirdAutoRouteWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool ChangeThirdAutoRouteEnabled
    {
      get { return ChangeThirdAutoRouteThreshold > 0; }
    }

    /// <value>True if warnings regarding this ServiceLevelAgreement are enabled</value>	
    /// <remarks>Warnings send emails to selected recipients when the ServiceLevelAgreement is approaching its due date in order to alert of SLA violation.</remarks>
    public virtual bool ChangeFourthAutoRouteWarningEnabled
    {
      get { return ChangeFourthAutoRouteWarningInterval > 0; }
    }

    /// <value>True if incremental notifications regarding this ServiceLevelAgreement are enabled</value>					
    /// <remarks>Incremental notifications are notifications that send email warnings to specified recipients after the SLA due date</remarks>		
    public virtual bool ChangeFourthAutoRouteEnabled
    {
      get { return ChangeFourthAutoRouteThreshold > 0; }
    }

    /// <summary>
    /// The date warnings have no matching increment. Each is on only while its interval is above 0.
    /// </summary>
    public virtual bool ReviewWarningEnabled
    {
      get { return ReviewDateWarningInterval > 0; }
    }

    public virtual bool DueWarningEnabled
    {
      get { return DueDateWarningInterval > 0; }
    }

    public virtual bool ScheduledImplementationWarningEnabled
    {
      get { return ScheduledImplementationDateWarningInterval > 0; }
    }

    public virtual bool ClosureWarningEnabled
    {
      get { return ClosureWarningInterval > 0; }
    }

    /// <summary>
    /// Exceeded notices test a threshold instead, again on only when it is above 0.
    /// </summary>
    public virtual bool ClosureExceededEnabled
    {
      get { return ClosureExceededThreshold > 0; }
    }

    public virtual bool AcknowledgmentWarningEnabled
    {
      get { return AcknowledgmentWarningInterval > 0; }
    }

    public virtual bool AcknowledgmentExceededEnabled
    {
      get { return AcknowledgmentExceededThreshold > 0; }
    }

    /// <summary>
    /// Compares against the configured default change SLA using this type's == operator.
    /// </summary>
    public bool IsDefaultChangeSla
    {
      get { return this == SysConfig.Change.DefaultSla; }
    }
    #endregion


    /// <summary>
    /// Only Identifier and Name are copied. Blocked dates, intervals and thresholds stay unset.
    /// </summary>
    public static explicit operator ServiceLevelAgreement(Fenvolia.cSupport.Api.Entities.ServiceLevelAgreement apiServiceLevelAgreement)
    {
      return new ServiceLevelAgreement(apiServiceLevelAgreement.Identifier)
      {
        Name = apiServiceLevelAgreement.Name,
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

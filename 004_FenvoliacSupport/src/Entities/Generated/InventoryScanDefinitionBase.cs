/*
 * Holds the stored settings of one inventory scan definition and records, for each setting,
 * whether its value has not been loaded, has been loaded, or has been changed. It does this
 * through a per-entity load span that has one part per property. Each property getter on an entity
 * that is neither new nor loading checks its part of the span. If that part is NotLoaded, the
 * getter sets the part's Load flag (logging only when the flag was still false) and calls
 * InventoryScanDefinitionService.Fill with this entity before returning the backing field. Each
 * setter first calls VerifyIsEditable. It then marks its part Loaded while IsLoading is true, or
 * Dirty when the part was NotLoaded or the value differs. String setters store trimmed text and
 * turn null into string.Empty. The Asset property hands this entity's Asset span part to the child
 * asset and makes that asset read-only, and SetReadOnly passes read-only on to it.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
  using System;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Represents a business entity (InventoryScanDefinition).
  /// </summary>
  public abstract class InventoryScanDefinitionBase : EntityBase
  {
    /// <summary>
    /// IsEnabled data store.
    /// </summary>
    protected bool isEnabled = false;

    /// <summary>
    /// ScheduledDuration data store.
    /// </summary>
    protected int scheduledDuration = 0;

    /// <summary>
    /// ScheduleOnWeekends data store.
    /// </summary>
    protected bool scheduleOnWeekends = false;

    /// <summary>
    /// WMIImpersonate data store.
    /// </summary>
    protected bool wMIImpersonate = false;

    /// <summary>
    /// EnableAutoAssetCreate data store.
    /// </summary>
    protected bool enableAutoAssetCreate = false;

    /// <summary>
    /// PopulateAssetSerialNumber data store.
    /// </summary>
    protected bool populateAssetSerialNumber = false;

    /// <summary>
    /// ADScanUsingQuery data store.
    /// </summary>
    protected bool aDScanUsingQuery = false;

    /// <summary>
    /// ADImpersonate data store.
    /// </summary>
    protected bool aDImpersonate = false;

    /// <summary>
    /// OverrideSchedule data store.
    /// </summary>
    protected bool overrideSchedule = false;

    /// <summary>
    /// AssetTypes data store.
    /// </summary>
    protected int assetTypes = 0;

    /// <summary>
    /// Asset data store.
    /// </summary>
    protected Asset asset;

    /// <summary>
    /// Load span.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class has been automatically generated and can have a high number of relationships.")]
    private Fenvolia.cSupport.Entities.LoadSpans.InventoryScanDefinitionLoadSpan loadSpan;

    /// <summary>
    /// Initializes a new instance of the InventoryScanDefinitionBase class.
    /// </summary>
    public InventoryScanDefinitionBase() : this(0)
    {
    }

    /// <summary>
    /// Initializes a new instance of the InventoryScanDefinitionBase class.
    /// </summary>
    /// <param name="identifier">The identifier for this entity.</param>
    public InventoryScanDefinitionBase(int identifier) : this(identifier, null)
    {
    }

    /// <summary>
    /// Name data store.
    /// </summary>
    protected string name = string.Empty;

    /// <summary>
    /// ScheduledStartTime data store.
    /// </summary>
    protected System.DateTime scheduledStartTime = DateTime.MinValue;

    /// <summary>
    /// EmailAddressesToNotify data store.
    /// </summary>
    protected string emailAddressesToNotify = string.Empty;

    /// <summary>
    /// WmiUserName data store.
    /// </summary>
    protected string wMIUserName = string.Empty;

    /// <summary>
    /// WmiPassword data store.
    /// </summary>
    protected string wMIPassword = string.Empty;

    /// <summary>
    /// SnmpCommunityString data store.
    /// </summary>
    protected string snmpCommunityString = string.Empty;

    /// <summary>
    /// LastRun data store.
    /// </summary>
    protected System.DateTime lastRun = DateTime.MinValue;

    /// <summary>
    /// Guid data store.
    /// </summary>
    protected Guid guid = Guid.Empty;

    /// <summary>
    /// IPAdressesIncluded data store.
    /// </summary>
    protected string iPAdressesIncluded = string.Empty;

    /// <summary>
    /// IPAdressesExcluded data store.
    /// </summary>
    protected string iPAdressesExcluded = string.Empty;

    /// <summary>
    /// IPHosts data store.
    /// </summary>
    protected string iPHosts = string.Empty;

    /// <summary>
    /// ADPath data store.
    /// </summary>
    protected string aDPath = string.Empty;

    /// <summary>
    /// ADQuery data store.
    /// </summary>
    protected string aDQuery = string.Empty;

    /// <summary>
    /// ADUserName data store.
    /// </summary>
    protected string aDUserName = string.Empty;

    /// <summary>
    /// ADPassword data store.
    /// </summary>
    protected string aDPassword = string.Empty;

    /// <summary>
    /// DNSHosts data store.
    /// </summary>
    protected string dNSHosts = string.Empty;

    /// <summary>
    /// ScheduledDaysOfWeekToScan data store.
    /// </summary>
    protected WeekDays scheduledDaysOfWeekToScan = new WeekDays();

    /// <summary>
    /// ScheduledDaysOfMonthToScan data store.
    /// </summary>
    protected InventoryScanDefinitionScheduledMonthlyDaysToScan scheduledDaysOfMonthToScan = (InventoryScanDefinitionScheduledMonthlyDaysToScan)0;

    /// <summary>
    /// ScheduledFrequency data store.
    /// </summary>
    protected InventoryScanDefinitionFrequency scheduledFrequency = (InventoryScanDefinitionFrequency)(-1);

    /// <summary>
    /// ScanType data store.
    /// </summary>
    protected InventoryScanDefinitionScanType scanType = (InventoryScanDefinitionScanType)(-1);

    /// <summary>
    /// Initializes a new instance of the InventoryScanDefinitionBase class.
    /// </summary>
    /// <param name="identifier">The identifier for this entity.</param>
    /// <param name="inventoryScanDefinitionLoadSpan">The load span.</param>
    public InventoryScanDefinitionBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.InventoryScanDefinitionLoadSpan inventoryScanDefinitionLoadSpan) : base(identifier)
    {
      // The parameterless and identifier-only constructors both reach this point with null. In
      // that case a span built with false is used. Otherwise a new span is built from the
      // argument, so the field holds a different object from the one the caller passed in.
      if (inventoryScanDefinitionLoadSpan == null)
      {
        // Example: new InventoryScanDefinitionBase() chains to identifier 0, then to this
        // constructor with a null span, so this branch runs after base(0).
        this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.InventoryScanDefinitionLoadSpan(false);
      }
      else
      {
        // The caller's span is only read here to build a fresh one. A later SetState on this
        // entity therefore changes the state of this entity's own span object, not the object
        // passed in.
        this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.InventoryScanDefinitionLoadSpan(inventoryScanDefinitionLoadSpan);
      }
    }

    /// <summary>
    /// Gets the load span.
    /// </summary>
    /// <value>The load span.</value>
    public Fenvolia.cSupport.Entities.LoadSpans.InventoryScanDefinitionLoadSpan LoadSpan
    {
      // Every property getter and setter reaches its state through this getter, so it must always
      // return a span.
      get
      {
        // In the shown constructors and in SetLoadSpan the field is always given a non-null span.
        // This check still covers a null field by creating a span with false, the same fallback
        // the constructor uses.
        if (this.loadSpan == null)
        {
          // The new span is stored and not just returned, so later calls and the direct loadSpan
          // field reads in the getters see the same object.
          this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.InventoryScanDefinitionLoadSpan(false);
        }

        // Callers may chain into it directly, e.g. LoadSpan.Name.State, without their own null
        // test.
        return this.loadSpan;
      }
    }

    /// <summary>
    /// Gets or sets Name.
    /// </summary>
    /// <value>
    /// Name or string.Empty.
    /// </value>
    public virtual string Name
    {
      // Name is read through the same lazy-load guard as every other property of this entity.
      get
      {
        // The guard skips loading in three cases: while IsLoading is true, so reads made while
        // values are being put in do not start another Fill; for a new entity (IsNew); and once
        // the Name part is Loaded or Dirty.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          // Load acts as a request flag for this one field. LogLazyLoad is called only while it is
          // still false, and the flag is set before Fill runs.
          if (!this.LoadSpan.Name.Load)
          {
            this.LogLazyLoad();
            // The private field is used directly here. It cannot be null at this point because the
            // LoadSpan call in the guard above created a span if one was missing.
            this.loadSpan.Name.Load = true;
          }

          // The entity is passed as InventoryScanDefinition. If the runtime object is another
          // subclass of this base, the cast throws InvalidCastException before Fill is called.
          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // The backing field is returned whatever Fill did. If Name is still NotLoaded afterwards,
        // the next read calls Fill again, because the guard is checked on every access.
        return this.name;
      }

      // Setting Name never triggers a Fill. Only getters load.
      set
      {
        // VerifyIsEditable runs before anything changes. If it throws, neither the span state nor
        // the field is touched.
        this.VerifyIsEditable();
        // Null becomes string.Empty and whitespace at both ends is removed, so the field never
        // holds null. For example, "  Nightly scan " is stored as "Nightly scan".
        string changedValue = value == null ? string.Empty : value.Trim();
        // While loading, the incoming value is accepted as the stored value. The part is set to
        // Loaded, never Dirty, whatever the value is.
        if (this.IsLoading)
        {
          // This is the step that stops the getters from calling Fill again for a field once
          // loading has supplied it.
          this.LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.name != changedValue))
        {
          // Dirty is set when Name was never loaded, even if the new text equals the current one,
          // or when the trimmed value differs. With Name loaded as "Nightly", assigning " Nightly
          // " keeps it Loaded, while "Weekly" makes it Dirty. No branch resets Dirty, so setting
          // the old text back leaves it Dirty.
          this.LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The field is written on every path, including when the value did not change.
        this.name = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets IsEnabled.
    /// </summary>
    /// <value>
    /// IsEnabled or default(bool).
    /// </value>
    public virtual bool IsEnabled
    {
      // The rules are the same as for Name, but a bool value is stored unchanged.
      get
      {
        // For a bool, false is returned both for "not loaded yet" and for "loaded as false". The
        // span state is the only way to tell these apart.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.IsEnabled.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.IsEnabled.Load)
          {
            this.LogLazyLoad();
            // After this line the IsEnabled part records a load request even if Fill later throws,
            // because the flag is set before Fill is called.
            this.loadSpan.IsEnabled.Load = true;
          }

          // Fill receives the whole entity and may supply more than this one field. Only the
          // IsEnabled part's state decides whether it is called here.
          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // On a new entity this returns the initial false without any Fill call.
        return this.isEnabled;
      }

      set
      {
        // Editability is checked first, so a blocked set leaves both isEnabled and its span part
        // unchanged.
        this.VerifyIsEditable();
        // No normalisation is applied. The bool is stored exactly as passed.
        bool changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the field Loaded whether the value is true or false.
          this.LoadSpan.IsEnabled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.IsEnabled.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.isEnabled != changedValue))
        {
          // Example: a saved entity whose IsEnabled part is NotLoaded and which is then set to
          // false, equal to the initial field value, is still marked Dirty. The NotLoaded test
          // comes first and short-circuits the value comparison.
          this.LoadSpan.IsEnabled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The value is stored after the state decision, so the comparison above uses the old
        // value.
        this.isEnabled = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ScheduledStartTime.
    /// </summary>
    /// <value>
    /// ScheduledStartTime or default(DateTime).
    /// </value>
    public virtual System.DateTime ScheduledStartTime
    {
      // Lazy-load pattern for the scheduled start date and time.
      get
      {
        // Same three conditions as the other getters: not loading, not new, and this part
        // NotLoaded.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScheduledStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ScheduledStartTime.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ScheduledStartTime.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Until Fill sets it, and always on a new entity, this returns DateTime.MinValue, the
        // field's initial value.
        return this.scheduledStartTime;
      }

      set
      {
        // A read-only entity is rejected here, before the DateTime is compared or stored.
        this.VerifyIsEditable();
        // The DateTime is stored as given. Kind is neither converted nor checked.
        System.DateTime changedValue = value;
        if (this.IsLoading)
        {
          // While loading, any DateTime, including MinValue, is taken as the loaded value.
          this.LoadSpan.ScheduledStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ScheduledStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.scheduledStartTime != changedValue))
        {
          // DateTime != compares ticks only, not Kind. Setting the same instant with a different
          // DateTimeKind on a Loaded field therefore does not mark it Dirty.
          this.LoadSpan.ScheduledStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The stored value keeps whatever Kind the caller supplied.
        this.scheduledStartTime = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ScheduledDuration.
    /// </summary>
    /// <value>
    /// ScheduledDuration or default(int).
    /// </value>
    public virtual int ScheduledDuration
    {
      // Lazy-load pattern for the scheduled duration, an int.
      get
      {
        // The guard reads the ScheduledDuration part, so loading other fields does not stop this
        // one from calling Fill while its own part is NotLoaded.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScheduledDuration.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ScheduledDuration.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ScheduledDuration.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Returns 0 until the value has been filled or set.
        return this.scheduledDuration;
      }

      set
      {
        // Editability is checked before any comparison, so a blocked set has no side effects.
        this.VerifyIsEditable();
        // No range check is made. Negative values and zero are stored as given.
        int changedValue = value;
        if (this.IsLoading)
        {
          // While loading, the incoming duration is recorded as Loaded even if it is 0.
          this.LoadSpan.ScheduledDuration.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ScheduledDuration.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.scheduledDuration != changedValue))
        {
          // Example: with the duration loaded as 30, setting 30 keeps the part Loaded, while
          // setting 45 marks it Dirty. Setting 30 again afterwards leaves it Dirty.
          this.LoadSpan.ScheduledDuration.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The new value replaces the old one in every branch.
        this.scheduledDuration = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ScheduleOnWeekends.
    /// </summary>
    /// <value>
    /// ScheduleOnWeekends or default(bool).
    /// </value>
    public virtual bool ScheduleOnWeekends
    {
      // Lazy-load pattern for the weekend-scheduling flag.
      get
      {
        // Not loading, not new, and this part NotLoaded: only then is Fill called.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScheduleOnWeekends.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ScheduleOnWeekends.Load)
          {
            // The Load flag is set before Fill and is never cleared in this class. A second read
            // that still finds NotLoaded skips the log but calls Fill again.
            this.LogLazyLoad();
            this.loadSpan.ScheduleOnWeekends.Load = true;
          }

          // The same service call as every other getter, with the whole entity passed in.
          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // The initial value false is returned when nothing has been loaded.
        return this.scheduleOnWeekends;
      }

      set
      {
        // Editability is checked before the weekend flag or its state changes.
        this.VerifyIsEditable();
        bool changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the part Loaded for either value.
          this.LoadSpan.ScheduleOnWeekends.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ScheduleOnWeekends.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.scheduleOnWeekends != changedValue))
        {
          // A flag that was never loaded is marked Dirty even if the new value equals the initial
          // false.
          this.LoadSpan.ScheduleOnWeekends.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The flag is stored as given.
        this.scheduleOnWeekends = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets EmailAddressesToNotify.
    /// </summary>
    /// <value>
    /// EmailAddressesToNotify or string.Empty.
    /// </value>
    public virtual string EmailAddressesToNotify
    {
      // Lazy-load pattern for the notification recipient text.
      get
      {
        // The guard is the same as for the other string properties.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.EmailAddressesToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.EmailAddressesToNotify.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.EmailAddressesToNotify.Load = true;
          }

          // Fill is called only while the EmailAddressesToNotify part is still NotLoaded.
          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // An empty string is returned on a new entity or before loading. The setter stores
        // string.Empty for null, so a null passed in is never stored here.
        return this.emailAddressesToNotify;
      }

      set
      {
        // Editability is checked before the list text is normalised.
        this.VerifyIsEditable();
        // Only leading and trailing whitespace is removed. Separators and spaces inside the text
        // are kept as given.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // During loading, the trimmed text is taken as the loaded value.
          this.LoadSpan.EmailAddressesToNotify.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.EmailAddressesToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.emailAddressesToNotify != changedValue))
        {
          // The trimmed value is compared, so text that differs only in outer whitespace does not
          // count as a change on a Loaded field.
          this.LoadSpan.EmailAddressesToNotify.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed text is stored, never the raw argument.
        this.emailAddressesToNotify = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets WMIImpersonate.
    /// </summary>
    /// <value>
    /// WMIImpersonate or default(bool).
    /// </value>
    public virtual bool WMIImpersonate
    {
      // Lazy-load pattern for the WMIImpersonate flag.
      get
      {
        // A new entity never calls Fill from here and returns the flag's initial value.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.WMIImpersonate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.WMIImpersonate.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.WMIImpersonate.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Returns false until the flag is loaded or set.
        return this.wMIImpersonate;
      }

      set
      {
        // Editability is checked first, as in every setter.
        this.VerifyIsEditable();
        bool changedValue = value;
        if (this.IsLoading)
        {
          // The loading path records Loaded and skips the value comparison.
          this.LoadSpan.WMIImpersonate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.WMIImpersonate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.wMIImpersonate != changedValue))
        {
          // A Dirty mark stays until something outside this class changes the state.
          this.LoadSpan.WMIImpersonate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The flag is stored as given.
        this.wMIImpersonate = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets WMIUserName.
    /// </summary>
    /// <value>
    /// WMIUserName or string.Empty.
    /// </value>
    public virtual string WMIUserName
    {
      // Lazy-load pattern for WMIUserName.
      get
      {
        // The state of this field alone decides whether Fill is called.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.WMIUserName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.WMIUserName.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.WMIUserName.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // An empty string is returned until the value is loaded or set.
        return this.wMIUserName;
      }

      set
      {
        // Editability is checked before trimming and storing.
        this.VerifyIsEditable();
        // Null and whitespace-only input, such as "   ", both end up as string.Empty.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // Values put in during loading are also trimmed before they are stored.
          this.LoadSpan.WMIUserName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.WMIUserName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.wMIUserName != changedValue))
        {
          // Comparison is ordinal string inequality on the trimmed value, so a change in letter
          // case counts as a change.
          this.LoadSpan.WMIUserName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed user name replaces the old one.
        this.wMIUserName = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets WMIPassword.
    /// </summary>
    /// <value>
    /// WMIPassword or string.Empty.
    /// </value>
    public virtual string WMIPassword
    {
      // Lazy-load pattern for WMIPassword.
      get
      {
        // Same conditions as the other getters for calling Fill.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.WMIPassword.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.WMIPassword.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.WMIPassword.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // The stored text is returned as held in the field.
        return this.wMIPassword;
      }

      set
      {
        // Editability is checked before the value is changed.
        this.VerifyIsEditable();
        // Whitespace at both ends is removed here too. A value that begins or ends with a space is
        // therefore stored without it.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // The loading path stores the trimmed text and marks the part Loaded.
          this.LoadSpan.WMIPassword.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.WMIPassword.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.wMIPassword != changedValue))
        {
          // Trimmed text that differs from the stored text marks the part Dirty.
          this.LoadSpan.WMIPassword.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed value is stored.
        this.wMIPassword = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets SnmpCommunityString.
    /// </summary>
    /// <value>
    /// SnmpCommunityString or string.Empty.
    /// </value>
    public virtual string SnmpCommunityString
    {
      // Lazy-load pattern for SnmpCommunityString.
      get
      {
        // No Fill on a new entity or while loading.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.SnmpCommunityString.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.SnmpCommunityString.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.SnmpCommunityString.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Empty until loaded or set.
        return this.snmpCommunityString;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // "   " and null both store string.Empty, so the two cannot be told apart after a set.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // Loading marks the part Loaded regardless of content.
          this.LoadSpan.SnmpCommunityString.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.SnmpCommunityString.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.snmpCommunityString != changedValue))
        {
          // A never-loaded field becomes Dirty even when set to string.Empty.
          this.LoadSpan.SnmpCommunityString.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed text is stored.
        this.snmpCommunityString = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets LastRun.
    /// </summary>
    /// <value>
    /// LastRun or default(DateTime).
    /// </value>
    public virtual System.DateTime LastRun
    {
      // Lazy-load pattern for LastRun.
      get
      {
        // The guard is the same as for ScheduledStartTime.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.LastRun.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.LastRun.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.LastRun.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // DateTime.MinValue is returned until LastRun is loaded or set. That is the field's
        // initial value.
        return this.lastRun;
      }

      set
      {
        // Editability is checked before the timestamp is compared.
        this.VerifyIsEditable();
        System.DateTime changedValue = value;
        if (this.IsLoading)
        {
          // While loading, even DateTime.MinValue is recorded as Loaded.
          this.LoadSpan.LastRun.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.LastRun.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.lastRun != changedValue))
        {
          // As with ScheduledStartTime, only ticks are compared, not Kind.
          this.LoadSpan.LastRun.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The timestamp is stored unchanged.
        this.lastRun = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets EnableAutoAssetCreate.
    /// </summary>
    /// <value>
    /// EnableAutoAssetCreate or default(bool).
    /// </value>
    public virtual bool EnableAutoAssetCreate
    {
      // Lazy-load pattern for EnableAutoAssetCreate.
      get
      {
        // Not loading, not new, and this part NotLoaded lead to a Fill.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.EnableAutoAssetCreate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.EnableAutoAssetCreate.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.EnableAutoAssetCreate.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Returns false before load.
        return this.enableAutoAssetCreate;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        bool changedValue = value;
        if (this.IsLoading)
        {
          // The loading path marks the part Loaded.
          this.LoadSpan.EnableAutoAssetCreate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.EnableAutoAssetCreate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.enableAutoAssetCreate != changedValue))
        {
          // A never-loaded or changed flag is marked Dirty.
          this.LoadSpan.EnableAutoAssetCreate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The flag is stored as given.
        this.enableAutoAssetCreate = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets PopulateAssetSerialNumber.
    /// </summary>
    /// <value>
    /// PopulateAssetSerialNumber or default(bool).
    /// </value>
    public virtual bool PopulateAssetSerialNumber
    {
      // Lazy-load pattern for PopulateAssetSerialNumber.
      get
      {
        // Fill runs only while this part is NotLoaded.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.PopulateAssetSerialNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.PopulateAssetSerialNumber.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.PopulateAssetSerialNumber.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Returns false before load.
        return this.populateAssetSerialNumber;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        bool changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.PopulateAssetSerialNumber.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.PopulateAssetSerialNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.populateAssetSerialNumber != changedValue))
        {
          // A never-loaded or changed flag is marked Dirty.
          this.LoadSpan.PopulateAssetSerialNumber.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The flag is stored as given.
        this.populateAssetSerialNumber = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets Guid.
    /// </summary>
    /// <value>
    /// Guid or default(Guid).
    /// </value>
    public virtual System.Guid Guid
    {
      // Lazy-load pattern for the Guid property.
      get
      {
        // A new entity skips Fill and keeps Guid.Empty unless it is set.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.Guid.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.Guid.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Guid.Empty is returned until a value is loaded or set.
        return this.guid;
      }

      set
      {
        // Editability is checked before the Guid changes.
        this.VerifyIsEditable();
        System.Guid changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the part Loaded, even for Guid.Empty.
          this.LoadSpan.Guid.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.guid != changedValue))
        {
          // Guids are compared by value. Assigning an equal Guid to a Loaded field leaves the part
          // Loaded.
          this.LoadSpan.Guid.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The Guid is stored as given.
        this.guid = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets IPAdressesIncluded.
    /// </summary>
    /// <value>
    /// IPAdressesIncluded or string.Empty.
    /// </value>
    public virtual string IPAdressesIncluded
    {
      // Lazy-load pattern for IPAdressesIncluded.
      get
      {
        // Fill is called only while this part is NotLoaded on a saved, non-loading entity.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.IPAdressesIncluded.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.IPAdressesIncluded.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.IPAdressesIncluded.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // An empty string is returned until loaded or set.
        return this.iPAdressesIncluded;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // Only outer whitespace is trimmed. The text is not parsed or checked as addresses.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // The loading path stores the trimmed text as Loaded.
          this.LoadSpan.IPAdressesIncluded.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.IPAdressesIncluded.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.iPAdressesIncluded != changedValue))
        {
          // A change in the trimmed text marks the part Dirty.
          this.LoadSpan.IPAdressesIncluded.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed value is stored.
        this.iPAdressesIncluded = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets IPAdressesExcluded.
    /// </summary>
    /// <value>
    /// IPAdressesExcluded or string.Empty.
    /// </value>
    public virtual string IPAdressesExcluded
    {
      // Lazy-load pattern for IPAdressesExcluded, independent of the included list's state.
      get
      {
        // This guard reads only the IPAdressesExcluded part.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.IPAdressesExcluded.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.IPAdressesExcluded.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.IPAdressesExcluded.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Empty until loaded or set.
        return this.iPAdressesExcluded;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // Normalised the same way as the included list: trimmed, with null stored as empty.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.IPAdressesExcluded.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.IPAdressesExcluded.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.iPAdressesExcluded != changedValue))
        {
          // Never-loaded or changed text is marked Dirty.
          this.LoadSpan.IPAdressesExcluded.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed value is stored.
        this.iPAdressesExcluded = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets IPHosts.
    /// </summary>
    /// <value>
    /// IPHosts or string.Empty.
    /// </value>
    public virtual string IPHosts
    {
      // Lazy-load pattern for IPHosts.
      get
      {
        // Same guard as the other properties.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.IPHosts.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.IPHosts.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.IPHosts.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Empty until loaded or set.
        return this.iPHosts;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // Outer whitespace is trimmed and null becomes empty.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.IPHosts.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.IPHosts.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.iPHosts != changedValue))
        {
          // A never-loaded or changed value is marked Dirty.
          this.LoadSpan.IPHosts.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed value is stored.
        this.iPHosts = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ADPath.
    /// </summary>
    /// <value>
    /// ADPath or string.Empty.
    /// </value>
    public virtual string ADPath
    {
      // Lazy-load pattern for ADPath.
      get
      {
        // Fill is called only while this part is NotLoaded.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ADPath.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ADPath.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ADPath.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Empty until loaded or set.
        return this.aDPath;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // The text is trimmed but otherwise not checked.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.ADPath.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ADPath.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.aDPath != changedValue))
        {
          // A never-loaded or changed value is marked Dirty.
          this.LoadSpan.ADPath.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed value is stored.
        this.aDPath = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ADScanUsingQuery.
    /// </summary>
    /// <value>
    /// ADScanUsingQuery or default(bool).
    /// </value>
    public virtual bool ADScanUsingQuery
    {
      // Lazy-load pattern for ADScanUsingQuery.
      get
      {
        // Same guard as the other properties.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ADScanUsingQuery.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ADScanUsingQuery.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ADScanUsingQuery.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Returns false before load. Nothing in this class links this flag to ADQuery or ADPath.
        return this.aDScanUsingQuery;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        bool changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.ADScanUsingQuery.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ADScanUsingQuery.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.aDScanUsingQuery != changedValue))
        {
          // A never-loaded or changed flag is marked Dirty.
          this.LoadSpan.ADScanUsingQuery.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The flag is stored as given.
        this.aDScanUsingQuery = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ADQuery.
    /// </summary>
    /// <value>
    /// ADQuery or string.Empty.
    /// </value>
    public virtual string ADQuery
    {
      // Lazy-load pattern for ADQuery.
      get
      {
        // Fill is called only while this part is NotLoaded.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ADQuery.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ADQuery.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ADQuery.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Empty until loaded or set.
        return this.aDQuery;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // Only outer whitespace is trimmed. Query text inside is kept as written.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.ADQuery.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ADQuery.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.aDQuery != changedValue))
        {
          // A never-loaded or changed value is marked Dirty.
          this.LoadSpan.ADQuery.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed value is stored.
        this.aDQuery = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ADImpersonate.
    /// </summary>
    /// <value>
    /// ADImpersonate or default(bool).
    /// </value>
    public virtual bool ADImpersonate
    {
      // Lazy-load pattern for ADImpersonate.
      get
      {
        // Same guard as the other properties.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ADImpersonate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ADImpersonate.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ADImpersonate.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Returns false before load.
        return this.aDImpersonate;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        bool changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.ADImpersonate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ADImpersonate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.aDImpersonate != changedValue))
        {
          // A never-loaded or changed flag is marked Dirty.
          this.LoadSpan.ADImpersonate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The flag is stored as given.
        this.aDImpersonate = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ADUserName.
    /// </summary>
    /// <value>
    /// ADUserName or string.Empty.
    /// </value>
    public virtual string ADUserName
    {
      // Lazy-load pattern for ADUserName.
      get
      {
        // Fill is called only while this part is NotLoaded.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ADUserName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ADUserName.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ADUserName.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Empty until loaded or set.
        return this.aDUserName;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // Outer whitespace is trimmed and null becomes empty.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.ADUserName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ADUserName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.aDUserName != changedValue))
        {
          // A never-loaded or changed value is marked Dirty.
          this.LoadSpan.ADUserName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed value is stored.
        this.aDUserName = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ADPassword.
    /// </summary>
    /// <value>
    /// ADPassword or string.Empty.
    /// </value>
    public virtual string ADPassword
    {
      // Lazy-load pattern for ADPassword.
      get
      {
        // Same guard as the other properties.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ADPassword.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ADPassword.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ADPassword.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Empty until loaded or set.
        return this.aDPassword;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // Leading and trailing spaces are removed, as for WMIPassword.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.ADPassword.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ADPassword.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.aDPassword != changedValue))
        {
          // A never-loaded or changed value is marked Dirty.
          this.LoadSpan.ADPassword.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed value is stored.
        this.aDPassword = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets DNSHosts.
    /// </summary>
    /// <value>
    /// DNSHosts or string.Empty.
    /// </value>
    public virtual string DNSHosts
    {
      // Lazy-load pattern for DNSHosts.
      get
      {
        // Fill is called only while this part is NotLoaded.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.DNSHosts.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.DNSHosts.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.DNSHosts.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Empty until loaded or set.
        return this.dNSHosts;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // Outer whitespace is trimmed and null becomes empty.
        string changedValue = value == null ? string.Empty : value.Trim();
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.DNSHosts.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.DNSHosts.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.dNSHosts != changedValue))
        {
          // A never-loaded or changed value is marked Dirty.
          this.LoadSpan.DNSHosts.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The trimmed value is stored.
        this.dNSHosts = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets OverrideSchedule.
    /// </summary>
    /// <value>
    /// OverrideSchedule or default(bool).
    /// </value>
    public virtual bool OverrideSchedule
    {
      // Lazy-load pattern for OverrideSchedule.
      get
      {
        // Same guard as the other properties.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.OverrideSchedule.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.OverrideSchedule.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.OverrideSchedule.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Returns false before load.
        return this.overrideSchedule;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        bool changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.OverrideSchedule.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.OverrideSchedule.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.overrideSchedule != changedValue))
        {
          // A never-loaded or changed flag is marked Dirty.
          this.LoadSpan.OverrideSchedule.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The flag is stored as given.
        this.overrideSchedule = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets AssetTypes.
    /// </summary>
    /// <value>
    /// AssetTypes or default(int).
    /// </value>
    public virtual int AssetTypes
    {
      // Lazy-load pattern for the AssetTypes int.
      get
      {
        // Fill is called only while this part is NotLoaded.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.AssetTypes.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.AssetTypes.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.AssetTypes.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Returns 0 before load.
        return this.assetTypes;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // The int is stored as given, with no range or value check.
        int changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.AssetTypes.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.AssetTypes.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.assetTypes != changedValue))
        {
          // A never-loaded or different int is marked Dirty.
          this.LoadSpan.AssetTypes.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The value is stored.
        this.assetTypes = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ScheduledDaysOfWeekToScan.
    /// </summary>
    /// <value>
    /// ScheduledDaysOfWeekToScan or default(WeekDays).
    /// </value>
    public virtual WeekDays ScheduledDaysOfWeekToScan
    {
      // Lazy-load pattern for ScheduledDaysOfWeekToScan.
      get
      {
        // Same guard as the other properties.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScheduledDaysOfWeekToScan.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ScheduledDaysOfWeekToScan.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ScheduledDaysOfWeekToScan.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Before load, this returns the WeekDays object created by the field initialiser.
        return this.scheduledDaysOfWeekToScan;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // No copy is made here. The field holds whatever the caller passes, including null.
        WeekDays changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.ScheduledDaysOfWeekToScan.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ScheduledDaysOfWeekToScan.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.scheduledDaysOfWeekToScan != changedValue))
        {
          // Whether a value counts as changed depends on how != behaves for WeekDays.
          this.LoadSpan.ScheduledDaysOfWeekToScan.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The passed value is stored.
        this.scheduledDaysOfWeekToScan = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ScheduledDaysOfMonthToScan.
    /// </summary>
    /// <value>
    /// ScheduledDaysOfMonthToScan or default(InventoryScanDefinitionScheduledMonthlyDaysToScan).
    /// </value>
    public virtual InventoryScanDefinitionScheduledMonthlyDaysToScan ScheduledDaysOfMonthToScan
    {
      // Lazy-load pattern for ScheduledDaysOfMonthToScan.
      get
      {
        // Fill is called only while this part is NotLoaded.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScheduledDaysOfMonthToScan.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ScheduledDaysOfMonthToScan.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ScheduledDaysOfMonthToScan.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Before load, this returns the enum value with underlying 0 that the field starts with.
        return this.scheduledDaysOfMonthToScan;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // No check is made that the value is a defined member of the enum.
        InventoryScanDefinitionScheduledMonthlyDaysToScan changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.ScheduledDaysOfMonthToScan.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ScheduledDaysOfMonthToScan.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.scheduledDaysOfMonthToScan != changedValue))
        {
          // Enum values are compared by their underlying values.
          this.LoadSpan.ScheduledDaysOfMonthToScan.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The value is stored.
        this.scheduledDaysOfMonthToScan = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ScheduledFrequency.
    /// </summary>
    /// <value>
    /// ScheduledFrequency or default(InventoryScanDefinitionFrequency).
    /// </value>
    public virtual InventoryScanDefinitionFrequency ScheduledFrequency
    {
      // Lazy-load pattern for ScheduledFrequency.
      get
      {
        // Same guard as the other properties.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScheduledFrequency.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ScheduledFrequency.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ScheduledFrequency.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Before load, this returns the enum value cast from -1, which is the field's initial
        // value rather than default(InventoryScanDefinitionFrequency).
        return this.scheduledFrequency;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // The value is stored without checking that it is a defined member of the enum.
        InventoryScanDefinitionFrequency changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.ScheduledFrequency.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ScheduledFrequency.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.scheduledFrequency != changedValue))
        {
          // A never-loaded or different value is marked Dirty.
          this.LoadSpan.ScheduledFrequency.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The value is stored.
        this.scheduledFrequency = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets ScanType.
    /// </summary>
    /// <value>
    /// ScanType or default(InventoryScanDefinitionScanType).
    /// </value>
    public virtual InventoryScanDefinitionScanType ScanType
    {
      // Lazy-load pattern for ScanType.
      get
      {
        // Fill is called only while this part is NotLoaded.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScanType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.ScanType.Load)
          {
            this.LogLazyLoad();
            this.loadSpan.ScanType.Load = true;
          }

          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }

        // Before load, this returns the enum value cast from -1, the field's initial value.
        return this.scanType;
      }

      set
      {
        // Editability is checked first.
        this.VerifyIsEditable();
        // The value is stored without checking that it is a defined member of the enum.
        InventoryScanDefinitionScanType changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the part Loaded.
          this.LoadSpan.ScanType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.ScanType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.scanType != changedValue))
        {
          // A never-loaded or different value is marked Dirty.
          this.LoadSpan.ScanType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The value is stored.
        this.scanType = changedValue;
      }
    }

    /// <summary>
    /// Gets or sets Asset.
    /// </summary>
    /// <value>
    /// Asset or null.
    /// </value>
    public virtual Asset Asset
    {
      // Same lazy-load check as the scalar properties, followed by a fallback so that a caller
      // never gets null.
      get
      {
        // The Asset part of this entity's span decides whether Fill runs for the related asset.
        if (!this.IsLoading && !this.IsNew && (this.LoadSpan.Asset.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
        {
          if (!this.LoadSpan.Asset.Load)
          {
            this.LogLazyLoad();
            // Unlike the other getters, the flag is set through the LoadSpan property. Either way
            // it is the same object at this point.
            this.LoadSpan.Asset.Load = true;
          }

          // Fill may supply the asset field. Whether it does so is not checked before the null
          // test below.
          Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill((InventoryScanDefinition)this);
        }
        
        // If no asset is stored after the possible Fill, an empty Asset is created and kept in the
        // field. Later reads then return that same instance.
        if (this.asset == null)
        {
          this.asset = new Asset();
          // Merge is called on this entity's Asset span part with the new asset's span, before the
          // asset is switched to that part.
          this.LoadSpan.Asset.Merge(this.asset.LoadSpan);
          // The new asset is then given this entity's Asset span part as its load span.
          this.asset.SetLoadSpan(this.LoadSpan.Asset);
          // The fallback asset is made read-only before anyone receives it.
          this.asset.SetReadOnly();
        }

        // This never returns null: either the stored asset or the fallback is returned.
        return this.asset;
      }

      set
      {
        // Editability is checked before the asset reference or its span is touched.
        this.VerifyIsEditable();
        // Null is accepted here.
        Asset changedValue = value;
        if (this.IsLoading)
        {
          // Loading marks the Asset part Loaded for any value, null included.
          this.LoadSpan.Asset.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
        }
        else if ((this.LoadSpan.Asset.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) || (this.asset != changedValue))
        {
          // A null or a different asset on a NotLoaded or Loaded part marks it Dirty. After null
          // is stored this way, the next getter read finds the part Dirty, skips Fill, and returns
          // a new empty read-only Asset.
          this.LoadSpan.Asset.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
        }

        // The reference is stored before any span work, so the steps below act on the new asset.
        this.asset = changedValue;
        // A null asset skips span binding and read-only marking.
        if (this.asset != null)
        {
          // The merge and the span hand-over run only when the asset's span is not already the
          // same object as this entity's Asset part. An asset already bound to it is therefore not
          // merged into itself.
          if (!object.ReferenceEquals(this.asset.LoadSpan, this.LoadSpan.Asset))
          {
            // This entity's Asset part is merged with the incoming asset's span before the part
            // replaces it.
            this.LoadSpan.Asset.Merge(this.asset.LoadSpan);
            // From here on the asset is given this entity's Asset part as its load span.
            this.asset.SetLoadSpan(this.LoadSpan.Asset);
          }

          // Every non-null asset assigned here becomes read-only, including one that the caller
          // still holds a reference to.
          this.asset.SetReadOnly();
        }
      }
    }

    /// <summary>
    /// Set LoadSpan.
    /// </summary>
    /// <param name="loadSpan">A Fenvolia.cSupport.Entities.LoadSpans.InventoryScanDefinitionLoadSpan instance.</param>
    internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.InventoryScanDefinitionLoadSpan loadSpan)
    {
      // SetLoadSpan stores the given span object itself, unlike the constructor, which builds a
      // new one from its argument.
      if (loadSpan == null)
      {
        // A null argument is refused and the current span stays in place. This keeps the field
        // non-null.
        throw new ArgumentNullException(nameof(loadSpan));
      }

      // From here on, state changes made through this entity and through any other holder of this
      // span act on the same object.
      this.loadSpan = loadSpan;
    }

    /// <summary>
    /// Make this entity read-only.
    /// </summary>
    internal override void SetReadOnly()
    {
      // The base class is made read-only first, and then the related asset.
      base.SetReadOnly();

      // This reads the field and not the Asset property. It therefore never calls Fill or creates
      // the fallback asset, and only an asset already held is affected.
      if (this.asset != null)
      {
        // The asset is marked again even if the Asset getter or setter already made it read-only.
        this.asset.SetReadOnly();
      }
    }
  }
}

/*
 * Describes which parts of a support representative to load. These are two flags, DisplayName and
 * Roles, and child spans for groups, dashboards, active dashboard alerts and favorite queries. All
 * of them are created lazily, with this span as owner or parent. The class also implements
 * IApproverLoadSpan, and one constructor builds a representative span from any approver span.
 * Merge first combines the other span's requests and then copies its states over this span's
 * states.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
  public class SupportRepresentativeLoadSpan : SupportRepresentativeLoadSpanBase, IApproverLoadSpan
  {
    /// <summary>
    /// These fields are null until their getters run. The copy constructor may fill the child-span
    /// fields with clones instead.
    /// </summary>
    private LoadSpanProperty displayName;
    private GroupLoadSpan groups;
    private LoadSpanProperty roles;
    private NewDashboardLoadSpan dashboards;
    private AlertLoadSpan activeDashboardAlerts;
    private QueryLoadSpan favoriteQueries;

    #region SupportRepresentativeLoadSpan Load Spans

    public LoadSpanProperty DisplayName
    {
      get
      {
        if (displayName == null)
        {
          displayName = new LoadSpanProperty(this);
          // The handler is subscribed once, when the flag is created, so every later request for
          // the display name also requests FirstName and LastName.
          displayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(DisplayName_LoadSetTrue);
        }
        return displayName;
      }
    }

    public GroupLoadSpan Groups
    {
      get
      {
        if (groups == null)
        {
          // Each child span is created with no properties requested and with this span as its
          // instantiating parent.
          groups = new GroupLoadSpan(false, this);
        }
        return groups;
      }
    }

    public LoadSpanProperty Roles
    {
      get
      {
        if (roles == null)
        {
          roles = new LoadSpanProperty(this);
        }
        return roles;
      }
    }

    public NewDashboardLoadSpan Dashboards
    {
      get
      {
        if (dashboards == null)
        {
          dashboards = new NewDashboardLoadSpan(false, this);
        }
        return dashboards;
      }
    }

    public AlertLoadSpan ActiveDashboardAlerts
    {
      get
      {
        if (activeDashboardAlerts == null)
        {
          activeDashboardAlerts = new AlertLoadSpan(false, this);
        }
        return activeDashboardAlerts;
      }
    }

    public QueryLoadSpan FavoriteQueries
    {
      get
      {
        if (favoriteQueries == null)
        {
          favoriteQueries = new QueryLoadSpan(false, this);
        }
        return favoriteQueries;
      }
    }

    #endregion

    public SupportRepresentativeLoadSpan() : this(false, null) { }

    public SupportRepresentativeLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

    internal SupportRepresentativeLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
      : base(loadAllProperties, instantiatingLoadSpan) { }

    /// <summary>
    /// Starts as an empty root span and copies only the two requests the approver interface
    /// exposes. A copied true DisplayName request also pulls in FirstName and LastName through the
    /// handler.
    /// </summary>
    internal SupportRepresentativeLoadSpan(IApproverLoadSpan loadSpan)
      : this(false, null)
    {
      DisplayName.Load = loadSpan.DisplayName.Load;
      Guid.Load = loadSpan.Guid.Load;
    }

    /// <summary>
    /// The flags are copied directly, but child spans are cloned only when the source requested
    /// them. Children that were not requested stay null until first access. Reading the source's
    /// properties creates any child it was missing.
    /// </summary>
    internal SupportRepresentativeLoadSpan(SupportRepresentativeLoadSpan loadSpan)
      : base(loadSpan)
    {
      DisplayName.Load = loadSpan.DisplayName.Load;
      if (loadSpan.Groups.Load)
      {
        groups = new GroupLoadSpan(loadSpan.Groups);
      }
      Roles.Load = loadSpan.Roles.Load;
      if (loadSpan.Dashboards.Load)
      {
        dashboards = new NewDashboardLoadSpan(loadSpan.Dashboards);
      }
      if (loadSpan.ActiveDashboardAlerts.Load)
      {
        activeDashboardAlerts = new AlertLoadSpan(loadSpan.ActiveDashboardAlerts);
      }
      if (loadSpan.FavoriteQueries.Load)
      {
        favoriteQueries = new QueryLoadSpan(loadSpan.FavoriteQueries);
      }
    }

    internal override bool LoadProperties
    {
      // Reading each property creates any missing child on this span, so after this check all four
      // child spans exist.
      get { return (base.LoadProperties || DisplayName.Load || Groups.Load || Roles.Load || Dashboards.Load || ActiveDashboardAlerts.Load || FavoriteQueries.Load); }
    }

    public bool IsDirty
    {
      get { return base.IsBaseDirty || DisplayName.State.Equals(LoadSpanState.Dirty) || Groups.State.Equals(LoadSpanState.Dirty) || Roles.State.Equals(LoadSpanState.Dirty) || Dashboards.State.Equals(LoadSpanState.Dirty) || ActiveDashboardAlerts.State.Equals(LoadSpanState.Dirty) || FavoriteQueries.State.Equals(LoadSpanState.Dirty); }
    }

    private bool IsBaseDirty
    {
      get { return true; }
    }

    internal override void Merge(SupportRepresentativeLoadSpan loadSpan)
    {
      base.Merge(loadSpan);

      // The flags are OR-merged, so a request present on either span survives.
      DisplayName.Load = DisplayName.Load || loadSpan.DisplayName.Load;
      Roles.Load = Roles.Load || loadSpan.Roles.Load;

      // The groups child is merged only when the other span requested it.
      if (loadSpan.Groups.Load)
      {
        Groups.Merge(loadSpan.Groups);
      }

      // After the merge, the other span's states overwrite this span's states. For example, a
      // Dirty state on the source replaces Loaded here.
      DisplayName.SetState(loadSpan.DisplayName.State);
      Groups.SetState(loadSpan.Groups.State);
      Roles.SetState(loadSpan.Roles.State);

      // This follows the same pattern as groups: merge the child only when it was requested, then
      // copy the source's states.
      if (loadSpan.Dashboards.Load)
      {
        Dashboards.Merge(loadSpan.Dashboards);
      }
      if (loadSpan.ActiveDashboardAlerts.Load)
      {
        ActiveDashboardAlerts.Merge(loadSpan.ActiveDashboardAlerts);
      }
      if (loadSpan.FavoriteQueries.Load)
      {
        FavoriteQueries.Merge(loadSpan.FavoriteQueries);
      }

      Dashboards.SetState(loadSpan.Dashboards.State);
      ActiveDashboardAlerts.SetState(loadSpan.ActiveDashboardAlerts.State);
      FavoriteQueries.SetState(loadSpan.FavoriteQueries.State);
    }

    public override void LoadAllProperties()
    {
      base.LoadAllProperties();

      // Setting DisplayName here also requests FirstName and LastName through its handler.
      DisplayName.Load = true;
      Groups.Load = true;
      Roles.Load = true;
      Dashboards.Load = true;
      ActiveDashboardAlerts.Load = true;
      FavoriteQueries.Load = true;
    }

    /// <summary>
    /// Runs when DisplayName.Load is set to true, and adds FirstName and LastName to the request.
    /// </summary>
    private void DisplayName_LoadSetTrue()
    {
      FirstName.Load = true;
      LastName.Load = true;
    }
  }
}

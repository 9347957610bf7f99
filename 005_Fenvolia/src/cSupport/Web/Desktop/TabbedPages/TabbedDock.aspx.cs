/*
 * Serves one dashboard tab for the signed-in support representative, shown either as a zone of
 * draggable RadDock panels, one per saved portal component, or as a single full-page query view.
 * Page_Init resolves the dashboard through DashboardId, rebuilds the docks from the dashboard's
 * pipe-separated DockState layout (kept in Session between postbacks) and adds async triggers.
 * RadDockLayout1_SaveDockLayout writes the layout back and deletes components whose docks are
 * gone. New docks arrive through a hidden field; each is saved as a component and then appended to
 * the dashboard. The availability panel edits a Session copy of the dashboard's group and rep
 * access lists, which uxButton_Finish_Click saves and copies onto each affected rep's own
 * dashboard list.
 */
using System;
using System.ServiceModel;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;

using AccessRoleTypes = mivaTix.Framework.Web.AccessRoleTypes;
using PermissionRoleTypes = mivaTix.Framework.Web.PermissionRoleTypes;


using MasterPages = Fenvolia.Desktop.MasterPages;
using Fenvolia.cSupport.Web.ObjectDataSources;
using Telerik.Web.UI;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.Web.UI.WebControls;
using mivaTix.Framework.Web;
using Fenvolia.Desktop.UserControls;
using System.Text;
using System.Configuration;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages
{
    /// <summary>
    /// Instance fields last for one request only; the dashboard copy and the dock states live in
    /// Session so that they survive postbacks.
    /// </summary>
    public class TabbedDock : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        protected Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.QueryPicker uxQueryPicker;
        protected Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Viewer uxQueryEngine_Viewer;
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect uxGroupSelect;
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.RepSelect uxRepSelect;

        /// <summary>
        /// GetFullScreenUrl fills each of these templates with String.Format. The placeholder order
        /// differs from one template to the next, so each call must pass its arguments in that
        /// template's own numbering and not in one shared order.
        /// </summary>
        private const string GoalsUrl = "../ComponentPages/Goals.aspx?PortalId={0}&Width={1}&Height={2}&FullScreen=true";
        private const string KBaseSearchUrl = "../ComponentPages/KnowledgeSearch.aspx?PortalId={0}&Width={1}&Height={2}&FullScreen=true";
        /// <summary>
        /// Unlike its siblings, this template takes the zip (the URL-encoded Parameter_1) as {0}
        /// and moves the portal identifier to {1}.
        /// </summary>
        private const string WeatherUrl = "../ComponentPages/Weather.aspx?Zip={0}&PortalId={1}&Width={2}&Height={3}&FullScreen=true";
        private const string FavoriteViewsUrl = "../ComponentPages/FavoriteViews.aspx?PortalId={0}&Width={1}&Height={2}&FullScreen=true";
        /// <summary>
        /// Identifier 12, Width 48.00, Parameter_1 "7", Height 1 and an empty Parameter_2 give
        /// PortalId=12&amp;Width=48.00&amp;QueryChartId=7&amp;Height=1&amp;FullScreen=true&amp;ScaleMode=0,
        /// because an empty Parameter_2 becomes "0".
        /// </summary>
        private const string QueryChartViewerUrl = "../ComponentPages/QueryChartViewer.aspx?PortalId={0}&Width={1}&QueryChartId={2}&Height={3}&FullScreen=true&ScaleMode={4}";
        private const string QueryViewerUrl = "../ComponentPages/QueryViewer.aspx?PortalId={0}&Width={1}&QueryId={2}&Height={3}&FullScreen=true";
        private const string ConfigurationItemRelationshipViewerUrl = "../ComponentPages/ConfigurationItemRelationshipViewer.aspx?PortalId={0}&Width={1}&SelectedConfigurationItemId={2}&Height={3}&FullScreen=true";
        private const string TwitterViewerUrl = "../ComponentPages/TwitterViewer.aspx?PortalId={0}&Width={1}&Height={2}&FullScreen=true";

        /// <summary>
        /// Only Page_Init sets this: true for a view tab, false for a dock tab, and left at false
        /// when the dashboard is not found. Later handlers in the same request read it to restore
        /// the right panels, so it is still false during Page_PreInit.
        /// </summary>
        private bool IsViewTab = false;
        /// <summary>
        /// Page_Init counts the rep's active alerts into this field and Page_Load reads it to
        /// toggle the alert bar, so Page_Load relies on Page_Init having run first in the same
        /// request.
        /// </summary>
        private int activeAlertsCount = 0;
        /// <summary>
        /// Zero means not yet resolved. The DashboardId getter fills it on first read and then
        /// returns the cached value.
        /// </summary>
        private int dashboardId = 0;

        protected UpdatePanel uxUpdatePanel_QueryOptions;
        protected Panel uxPanel_QueryOptions;
        protected HtmlGenericControl uxDiv_MakeDefault;
        protected ImageButton uxImageButton_MakeDefault;
        protected HtmlGenericControl uxDiv_AddToFavorites;
        protected ImageButton uxImageButton_AddToFavorites;
        protected HtmlGenericControl uxDiv_RemoveFromFavorites;
        protected ImageButton uxImageButton_RemoveFromFavorites;
        protected RadMenu uxRadMenu_NewChart;
        protected ImageButton uxImageButton_MinimizeView;
        protected UpdatePanel uxUpdatePanel_Search;
        protected TextBox uxTextBox_Search;
        protected HiddenField uxHiddenField_Search;
        protected RadMenu uxrm_SearchMenu;
        protected HiddenField uxHiddenField_SelectedViewId;
        protected HiddenField uxHiddenField_SearchWithinResults;
        protected HiddenField uxHiddenField_EnableSearchWithinResults;
        protected HiddenField uxHiddenField_AdvancedSearchFilter;
        protected UpdatePanel uxup_Components;
        protected HiddenField uxHiddenField_AddDock;
        protected HtmlGenericControl centercontents;
        protected HtmlGenericControl uxDiv_NotificationBar;
        protected HtmlGenericControl uxDiv_AlertBar;
        protected Fenvolia.cSupport.Web.Desktop.UserControls.Alerts.AlertViewer uxAlertViewer;
        protected RadDockLayout RadDockLayout1;
        protected RadDockZone RadDockZone1;
        protected UpdatePanel UpdatePanel1;
        protected Panel uxPanel_AvailabilityOptions;
        protected Label uxLabel_Name;
        protected TextBox uxTextBox_Name;
        protected Label uxLabel_Availability;
        protected DropDownList uxDropDownList_Availability;
        protected Panel uxPanel_Availability;
        protected Panel uxPanel_Options;
        protected LinkButton uxLinkButton_AddRestriction;
        protected LinkButton uxLinkButton_RemoveRestriction;
        protected HtmlGenericControl uxDiv_GridFrame;
        protected FenvoliaGridView uxGridView_Restrictions;
        protected ObjectDataSource uxObjectDataSource_Restrictions;
        protected Panel uxPanel_Buttons;
        protected Button uxButton_Finish;
        protected Button uxButton_Cancel;
        protected Panel uxPanel_AddRepsOrGroups;
        protected RadioButtonList uxRadioButtonList_RepOrGroup;
        protected Panel uxPanel_Groups;
        protected Panel uxPanel_Reps;
        protected Button uxButton_AddRestriction;
        protected Button uxButton_CancelAdd;
        protected Button uxButton_ShowAvailability;
        protected HiddenField uxHiddenField_MaximizeView;
        protected UpdatePanel uxUpdatePanel_Viewer;
        protected Panel uxPanel_View;

        /// <summary>
        /// Picks the dashboard to show in a fixed order: the DashboardId query value, then the
        /// rep's default dashboard, then the rep's first dashboard. It returns 0 when none applies,
        /// and the Find calls that use it then yield null.
        /// </summary>
        public int DashboardId
        {
            get
            {
                // For ?DashboardId=15 this yields 15. A value that is not a number throws
                // FormatException. A literal 0 leaves the field at zero, so this branch is taken
                // again on every read and the fallbacks below are never reached.
                if (dashboardId == 0 && !String.IsNullOrEmpty(Request.QueryString["DashboardId"]))
                {
                    dashboardId = Int32.Parse(Request.QueryString["DashboardId"]);
                }
                else if (dashboardId == 0 && !CurrentRepProxyService.SupportRepresentative.DefaultDashboard.IsNew)
                {
                    dashboardId = CurrentRepProxyService.SupportRepresentative.DefaultDashboard.Identifier;
                }
                else if (dashboardId == 0 && CurrentRepProxyService.SupportRepresentative.Dashboards.Count > 0)
                {
                    dashboardId = CurrentRepProxyService.SupportRepresentative.Dashboards[0].Identifier;
                }
                return dashboardId;
            }
        }

        public void HideMakeDefault()
        {
            uxDiv_MakeDefault.Visible = false;
        }

        public void SetAddFavoriteVisibility(bool visible)
        {
            uxDiv_AddToFavorites.Visible = visible;
        }
        public void SetRemoveFavoriteVisibility(bool visible)
        {
            uxDiv_RemoveFromFavorites.Visible = visible;
        }
        /// <summary>
        /// Stores "true" or the empty string, never "false", so a disabled state reads as an empty
        /// value.
        /// </summary>
        public void SetEnableSearchWithinResultsValue(bool enabled)
        {
            uxHiddenField_EnableSearchWithinResults.Value = enabled ? "true" : "";
        }

        /// <summary>
        /// Holds the dashboard whose access settings the availability panel is editing. Group and
        /// rep restrictions are added to and removed from this Session copy across postbacks, and
        /// only uxButton_Finish_Click persists them.
        /// </summary>
        protected NewDashboard CurrentDashboard
        {
            get
            {
                try
                {
                    object obj = this.Session["CurrentDashboard"];
                    // A missing entry is replaced by a new, unsaved dashboard that is also stored,
                    // so repeated reads within the session share that one instance.
                    if (obj == null)
                        obj = this.Session["CurrentDashboard"] = new NewDashboard();
                    return (NewDashboard)obj;
                }
                catch
                {
                    // Whatever failed to cast is cleared from Session and a fresh dashboard is
                    // returned without being stored; the next read creates and stores its own
                    // instance.
                    this.Session["CurrentDashboard"] = null;
                }
                return new NewDashboard();
            }
            set
            {
                this.Session["CurrentDashboard"] = value;
            }
        }

        /// <summary>
        /// The DockState list for the tab being shown, kept in Session. The getter returns the
        /// stored list itself, so edits made to its items (such as the title sync in Page_Init)
        /// persist without calling the setter.
        /// </summary>
        private List<DockState> CurrentDockStates
        {
            get
            {
                List<DockState> dockStates = (List<DockState>)Session["CurrentDockStatesDynamicDocks"];

                // An empty list is created and stored on first use, so callers never receive null.
                if (Object.Equals(dockStates, null))
                {
                    dockStates = new List<DockState>();
                    Session["CurrentDockStatesDynamicDocks"] = dockStates;
                }

                return dockStates;
            }

            set
            {
                Session["CurrentDockStatesDynamicDocks"] = value;
            }
        }

        /// <summary>
        /// Exposes the Session "DockLayout" entry as a string, reading an absent entry as the empty
        /// string. The setter writes through the indexer when the entry exists and through Add
        /// otherwise.
        /// </summary>
        public string DockLayoutSession
        {
            get
            {
                if (this.Page.Session["DockLayout"] != null)
                    return this.Page.Session["DockLayout"].ToString();
                else
                    return String.Empty;
            }
            set
            {
                if (this.Page.Session["DockLayout"] != null)
                    this.Page.Session["DockLayout"] = value;
                else
                    this.Page.Session.Add("DockLayout", value);
            }
        }
        public UpdatePanel ViewerUpdatePanel
        {
            get
            {
                return uxUpdatePanel_Viewer;
            }
        }

        /// <summary>
        /// Runs before Page_Init, which is the last point where ASP.NET allows MasterPageFile to
        /// change, so the view-tab check is repeated here rather than reusing Page_Init's result.
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            NewDashboard dashboard = CurrentRepProxyService.SupportRepresentative.Dashboards.Find(d => d.Identifier == DashboardId);
            if (dashboard != null && dashboard.IsViewTab)
            {
                // View tabs swap to the FullScreen master; setting MasterPageFile after PreInit
                // would throw InvalidOperationException.
                this.MasterPageFile = "~/Desktop/MasterPages/FullScreen.Master";
            }
            else
            {
                ((Fenvolia.Desktop.MasterPages.Site)this.Master.Master).ShowPageMenu = IsViewTab;
            }
        }

        /// <summary>
        /// Create collection view dock based from passed in state
        /// </summary>
        private RadDock CreateRadDockFromState(PortalComponent portalComponent, DockState state, bool hasEdit)
        {
            // The control ID is the state's UniqueName, so RadDockLayout1_LoadDockLayout and the
            // saved state can find the same dock again on every request.
            RadDock dock = new RadDock
            {
                ID = String.Format("{0}", state.UniqueName)
            };

            // The component's stored width overrides the width saved in the layout before the
            // state is applied; a component at 48 gives a 48% dock whatever the saved state held.
            state.Width = Unit.Percentage((double)portalComponent.Width);
            dock.ApplyState(state);

            dock.Title = portalComponent.Name;
            dock.Tag = state.Tag;
            dock.DockMode = DockMode.DockableAndFloating;
            // Without edit rights the dock cannot be dragged and gets no close, collapse,
            // configure or maximize commands; New Window, Refresh and, for role holders, Alert
            // remain.
            dock.EnableDrag = hasEdit;
            dock.Command += dock_Command;
            if (hasEdit)
            {
                dock.Commands.Add(new DockCloseCommand());
                dock.Commands.Add(new DockExpandCollapseCommand());
            }

            DockCommand fullScreenButton = new DockCommand();
            fullScreenButton.AutoPostBack = false;
            fullScreenButton.CssClass = "fullScreenButton";
            fullScreenButton.Text = "New Window";
            // Each client command carries its data after a pipe in Name, here the full-screen
            // address; an unknown component type leaves "FullScreen|" with nothing after it.
            fullScreenButton.Name = String.Format("FullScreen|{0}", GetFullScreenUrl(portalComponent));

            fullScreenButton.OnClientCommand = "commandHandler";
            dock.Commands.Add(fullScreenButton);

            DockCommand refreshButton = new DockCommand();
            refreshButton.AutoPostBack = false;
            refreshButton.CssClass = "refreshButton";
            refreshButton.Text = "Refresh Screen";
            // A component with identifier 42 gets "Refresh|iFrame_42".
            refreshButton.Name = String.Format("Refresh|iFrame_{0}", portalComponent.Identifier);

            refreshButton.OnClientCommand = "commandHandler";
            dock.Commands.Add(refreshButton);

            if (hasEdit)
            {
                DockCommand configButton = new DockCommand();
                configButton.AutoPostBack = false;
                configButton.CssClass = "configureButton";
                configButton.Text = "Configure";
                configButton.Name = "Configure";

                // The configure command calls a per-component script function, such as
                // toggleConfig_42 for component 42, in place of the shared commandHandler.
                configButton.OnClientCommand = String.Format("toggleConfig_{0}", portalComponent.Identifier);
                dock.Commands.Add(configButton);
            }

            if (portalComponent.Type == PortalComponentType.QueryChartViewer || portalComponent.Type == PortalComponentType.QueryViewer)
            {
                if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Alert_Author))
                {
                    DockCommand alertButton = new DockCommand();
                    alertButton.AutoPostBack = false;
                    alertButton.CssClass = "alertButton";
                    alertButton.Text = "Alert";
                    // A chart viewer whose Parameter_1 is "7" gets "Alert|QueryChartId=7"; a query
                    // viewer with the same value gets "Alert|QueryId=7".
                    alertButton.Name = String.Format("Alert|{0}={1}", portalComponent.Type == PortalComponentType.QueryChartViewer ? "QueryChartId" : "QueryId", portalComponent.Parameter_1);

                    alertButton.OnClientCommand = "commandHandler";
                    dock.Commands.Add(alertButton);
                }
            }

            // The && chain parses Parameter_1 only for an editable QueryViewer with a non-empty
            // value; a non-numeric value still throws FormatException, and a value of 0 adds no
            // maximize command.
            if (hasEdit && portalComponent.Type == PortalComponentType.QueryViewer && !String.IsNullOrEmpty(portalComponent.Parameter_1) && Int32.Parse(portalComponent.Parameter_1) != 0)
            {
                DockCommand maximizeButton = new DockCommand();
                maximizeButton.AutoPostBack = false;
                maximizeButton.CssClass = "arrowButton";
                maximizeButton.Text = "Maximize in Tab";
                maximizeButton.Name = String.Format("Maximize|{0}", portalComponent.Parameter_1);

                maximizeButton.OnClientCommand = "commandHandler";
                dock.Commands.Add(maximizeButton);
            }

            // Passing false keeps the container's configuration area closed for docks rebuilt from
            // saved state.
            var control = CreatePortalComponentControl(portalComponent, dock, false);

            // Width is set again after ApplyState so that the component's value is the one
            // rendered.
            dock.Width = Unit.Percentage((double)portalComponent.Width);
            dock.ContentContainer.Controls.Add(control);

            return dock;
        }

        /// <summary>
        /// Create and return a collection view dock
        /// </summary>
        private RadDock CreateRadDock()
        {
            #region cSupport 2 create radDock

            // The hidden field holds the numeric component type picked on the client, for example
            // the QueryViewer constant; a value that is not a number throws FormatException here.
            int componentValue = Int32.Parse(uxHiddenField_AddDock.Value);
            // Resetting to "0" makes the next pick of the same type differ from the value stored
            // in view state, so the hidden field's ValueChanged fires again.
            uxHiddenField_AddDock.Value = "0";
            int dockCount = CurrentDockStates.Count;

            RadDock dock = new RadDock();

            Image placeholder = new Image();

            string componentText = string.Empty;

            // A fresh GUID serves as both UniqueName and ID, so two docks of the same type never
            // collide.
            dock.UniqueName = Guid.NewGuid().ToString();
            dock.ID = String.Format("{0}", dock.UniqueName);

            // The converted value's text becomes the default component name and dock title.
            componentText = ((PortalComponentType)componentValue).ToString();

            // CreatePortalComponent saves the component before returning, so its Identifier can go
            // into the Tag, which Page_Init and RadDockLayout1_SaveDockLayout parse back with
            // Int32.Parse.
            var portalComponent = CreatePortalComponent(componentValue, componentText);

            // had to change Tag to represent PC Identifier, as its changed code to always create new unique ID's.
            dock.Tag = portalComponent.Identifier.ToString();

            // New docks open with their configuration area shown, since a fresh component has no
            // parameters yet.
            var control = CreatePortalComponentControl(portalComponent, dock, true);

            dock.ContentContainer.Controls.Add(control);

            // The author of a new dock always has edit rights, so this method adds the close,
            // collapse and configure commands without the hasEdit check used in
            // CreateRadDockFromState.
            dock.Text = string.Format("Added {0} at {1}", componentText, DateTime.Now);

            dock.Title = componentText;
            dock.Width = Unit.Percentage((double)portalComponent.Width);
            dock.DockMode = DockMode.DockableAndFloating;
            dock.Commands.Add(new DockCloseCommand());
            DockCloseCommand closeCommand = new DockCloseCommand();
            dock.Commands.Add(new DockExpandCollapseCommand());

            dock.Command += dock_Command;

            DockCommand fullScreenButton = new DockCommand();
            fullScreenButton.AutoPostBack = false;
            fullScreenButton.CssClass = "fullScreenButton";
            fullScreenButton.Text = "New Window";
            fullScreenButton.Name = String.Format("FullScreen|{0}", GetFullScreenUrl(portalComponent));
            fullScreenButton.OnClientCommand = "commandHandler";
            dock.Commands.Add(fullScreenButton);

            DockCommand refreshButton = new DockCommand();
            refreshButton.AutoPostBack = false;
            refreshButton.CssClass = "refreshButton";
            refreshButton.Text = "Refresh Screen";
            refreshButton.Name = String.Format("Refresh|iFrame_{0}", portalComponent.Identifier);
            refreshButton.OnClientCommand = "commandHandler";
            dock.Commands.Add(refreshButton);

            DockCommand configButton = new DockCommand();
            configButton.AutoPostBack = false;
            configButton.CssClass = "configureButton";
            configButton.Text = "Configure";
            configButton.Name = "Configure";
            configButton.OnClientCommand = String.Format("toggleConfig_{0}", portalComponent.Identifier);
            dock.Commands.Add(configButton);

            if (portalComponent.Type == PortalComponentType.QueryViewer && !String.IsNullOrEmpty(portalComponent.Parameter_1) && Int32.Parse(portalComponent.Parameter_1) != 0)
            {
                DockCommand maximizeButton = new DockCommand();
                maximizeButton.AutoPostBack = false;
                maximizeButton.CssClass = "arrowButton";
                maximizeButton.Text = "Maximize in Tab";
                maximizeButton.Name = String.Format("Maximize|{0}", portalComponent.Parameter_1);

                maximizeButton.OnClientCommand = "commandHandler";
                dock.Commands.Add(maximizeButton);
            }

            if (portalComponent.Type == PortalComponentType.QueryChartViewer || portalComponent.Type == PortalComponentType.QueryViewer)
            {
                if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Alert_Author))
                {
                    DockCommand alertButton = new DockCommand();
                    alertButton.AutoPostBack = false;
                    alertButton.CssClass = "alertButton";
                    alertButton.Text = "Alert";
                    alertButton.Name = String.Format("Alert|{0}={1}", portalComponent.Type == PortalComponentType.QueryChartViewer ? "QueryChartId" : "QueryId", portalComponent.Parameter_1);

                    alertButton.OnClientCommand = "commandHandler";
                    dock.Commands.Add(alertButton);
                }
            }

            // The component is already saved here; this step links it to the dashboard being shown
            // and saves the dashboard.
            NewDashboard dashboard = CurrentRepProxyService.SupportRepresentative.Dashboards.Find(d => d.Identifier == DashboardId);
            try
            {
                dashboard.PortalComponents.Add(portalComponent);
                NewDashboardService.Save(dashboard);
            }
            catch (FenvoliaConstraintException)
            {
                // On a constraint failure the cached rep is reloaded, and the dashboard is found
                // again and saved once more; a second failure propagates to the caller.
                CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                dashboard = CurrentRepProxyService.SupportRepresentative.Dashboards.Find(d => d.Identifier == DashboardId);
                dashboard.PortalComponents.Add(portalComponent);
                NewDashboardService.Save(dashboard);
            }
            #endregion

            return dock;
        }

        /// <summary>
        /// Builds the address for the dock's New Window command from the component's type and
        /// parameters. Width and height are URL-encoded; the identifier and the query or chart ids
        /// are inserted as they are.
        /// </summary>
        private string GetFullScreenUrl(Fenvolia.cSupport.Entities.PortalComponent portalComponent)
        {
            string url = String.Empty;
            switch ((int)portalComponent.Type)
            {
                case PortalComponentType.cSupportBlog:
                    url = "http://community.example/";
                    break;
                case PortalComponentType.URLViewer:
                    // URL and RSS components open their own Parameter_1 unchanged.
                    url = portalComponent.Parameter_1.ToString();
                    break;
                case PortalComponentType.RSSViewer:
                    url = portalComponent.Parameter_1.ToString();
                    break;
                case PortalComponentType.ReportViewer:
                    // Points at the report page with Parameter_1 as ItemPath, resolved against the
                    // application root.
                    url = String.Format("{0}?ItemPath={1}", ResolveUrl("~/Desktop/TabbedPages/Reports/Report.aspx"), portalComponent.Parameter_1);
                    break;
                case PortalComponentType.KnowledgeSearch:
                    url = ResolveUrl(String.Format(TabbedDock.KBaseSearchUrl, portalComponent.Identifier, HttpUtility.UrlEncode(portalComponent.Width.ToString()), HttpUtility.UrlEncode(portalComponent.Height.ToString())));
                    break;
                case PortalComponentType.Weather:
                    // The zip in Parameter_1 is URL-encoded and fills the template's first
                    // placeholder.
                    url = ResolveUrl(String.Format(TabbedDock.WeatherUrl, HttpUtility.UrlEncode(portalComponent.Parameter_1), portalComponent.Identifier, HttpUtility.UrlEncode(portalComponent.Width.ToString()), HttpUtility.UrlEncode(portalComponent.Height.ToString())));
                    break;
                case PortalComponentType.RepGoals:
                    url = ResolveUrl(String.Format(TabbedDock.GoalsUrl, portalComponent.Identifier, HttpUtility.UrlEncode(portalComponent.Width.ToString()), HttpUtility.UrlEncode(portalComponent.Height.ToString())));
                    break;
                case PortalComponentType.FavoriteQueries:
                    url = ResolveUrl(String.Format(TabbedDock.FavoriteViewsUrl, portalComponent.Identifier, HttpUtility.UrlEncode(portalComponent.Width.ToString()), HttpUtility.UrlEncode(portalComponent.Height.ToString())));
                    break;
                case PortalComponentType.QueryChartViewer:
                    // ScaleMode falls back to "0" when Parameter_2 is null or empty.
                    url = ResolveUrl(String.Format(TabbedDock.QueryChartViewerUrl, portalComponent.Identifier, HttpUtility.UrlEncode(portalComponent.Width.ToString()), portalComponent.Parameter_1, HttpUtility.UrlEncode(portalComponent.Height.ToString()), (String.IsNullOrEmpty(portalComponent.Parameter_2) ? "0" : portalComponent.Parameter_2)));
                    break;
                case PortalComponentType.QueryViewer:
                    url = ResolveUrl(String.Format(TabbedDock.QueryViewerUrl, portalComponent.Identifier, HttpUtility.UrlEncode(portalComponent.Width.ToString()), portalComponent.Parameter_1, HttpUtility.UrlEncode(portalComponent.Height.ToString())));
                    break;
                case PortalComponentType.ConfigurationItemRelationshipViewer:
                    url = ResolveUrl(String.Format(TabbedDock.ConfigurationItemRelationshipViewerUrl, portalComponent.Identifier, HttpUtility.UrlEncode(portalComponent.Width.ToString()), portalComponent.Parameter_1, HttpUtility.UrlEncode(portalComponent.Height.ToString())));
                    break;
                case PortalComponentType.TwitterViewer:
                    url = ResolveUrl(String.Format(TabbedDock.TwitterViewerUrl, portalComponent.Identifier, HttpUtility.UrlEncode(portalComponent.Width.ToString()), HttpUtility.UrlEncode(portalComponent.Height.ToString())));
                    break;
                // Types with no case return the empty string.
                default:
                    break;
            }
            return url;
        }

        /// <summary>
        /// Builds and immediately saves a component with shared defaults. Width 48 becomes a 48%
        /// dock, since callers pass Width to Unit.Percentage.
        /// </summary>
        private PortalComponent CreatePortalComponent(int componentValue, string componentText)
        {
            PortalComponent portalComponent = new PortalComponent();
            portalComponent.Display = true;
            portalComponent.Position = 0;
            // Every new component starts with these values; only the configuration item
            // relationship viewer changes Height, to 2.
            portalComponent.RefreshInterval = 3600;
            portalComponent.SupportRepresentative = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            portalComponent.Name = componentText;
            portalComponent.Width = 48.00m;
            portalComponent.Height = 1;

            switch (componentValue)
            {
                // Types that carry parameters set the matching flags in LoadSpan; the types
                // without a case flag nothing.
                case PortalComponentType.Weather:
                    portalComponent.Type = PortalComponentType.Weather;
                    portalComponent.LoadSpan.Parameter_1.Load = true;
                    break;
                case PortalComponentType.RSSViewer:
                    portalComponent.LoadSpan.Parameter_1.Load = true;
                    portalComponent.LoadSpan.Parameter_2.Load = true;
                    portalComponent.Type = PortalComponentType.RSSViewer;
                    break;
                case PortalComponentType.RepGoals:
                    portalComponent.Type = PortalComponentType.RepGoals;
                    break;
                case PortalComponentType.FavoriteQueries:
                    portalComponent.Type = PortalComponentType.FavoriteQueries;
                    break;
                case PortalComponentType.KnowledgeSearch:
                    portalComponent.Type = PortalComponentType.KnowledgeSearch;
                    break;
                case PortalComponentType.cSupportBlog:
                    // Blog components get a fixed Parameter_1 string, which
                    // CreatePortalComponentControl then hands to the container as param1.
                    portalComponent.Parameter_1 = "BB98D17B-B136-45a3-966A-FE3259124709";
                    portalComponent.Type = PortalComponentType.cSupportBlog;
                    break;
                case PortalComponentType.URLViewer:
                    portalComponent.LoadSpan.Parameter_1.Load = true;
                    portalComponent.Type = PortalComponentType.URLViewer;
                    break;
                case PortalComponentType.ReportViewer:
                    portalComponent.LoadSpan.Parameter_1.Load = true;
                    portalComponent.Type = PortalComponentType.ReportViewer;
                    break;
                case PortalComponentType.QueryChartViewer:
                    portalComponent.Type = PortalComponentType.QueryChartViewer;
                    portalComponent.LoadSpan.Parameter_1.Load = true;
                    portalComponent.LoadSpan.Parameter_2.Load = true;
                    break;
                case PortalComponentType.QueryViewer:
                    portalComponent.Type = PortalComponentType.QueryViewer;
                    portalComponent.LoadSpan.Parameter_1.Load = true;
                    break;
                case PortalComponentType.ConfigurationItemRelationshipViewer:
                    portalComponent.Type = PortalComponentType.ConfigurationItemRelationshipViewer;
                    portalComponent.LoadSpan.Parameter_1.Load = true;
                    portalComponent.Height = 2;
                    break;
                case PortalComponentType.TwitterViewer:
                    portalComponent.Type = PortalComponentType.TwitterViewer;
                    portalComponent.LoadSpan.Parameter_1.Load = true;
                    portalComponent.LoadSpan.Parameter_2.Load = true;
                    break;
                // An unknown value leaves Type unset, and the component is still saved.
                default:
                    break;
            }

            // Saving here gives the component its Identifier before CreateRadDock uses it in the
            // dock's Tag and adds the component to the dashboard.
            PortalComponentService.Save(portalComponent);

            return portalComponent;
        }

        /// <summary>
        /// Loads the shared TableDesktopContainer and copies the component's name, refresh
        /// interval, size, identifiers and type-specific parameters into it. It also subscribes
        /// this page to the container's ConfigurationChanged so that edits flow back to the dock.
        /// </summary>
        private Control CreatePortalComponentControl(PortalComponent portalComponent, RadDock dock, Boolean showConfig)
        {
            Control control = new Control();

            // The path is resolved against this page's folder.
            control = LoadControl("../UserControls/TableDesktopContainer.ascx");

            ((TableDesktopContainer)control).header = portalComponent.Name;
            ((TableDesktopContainer)control).refreshInterval = portalComponent.RefreshInterval;
            ((TableDesktopContainer)control).ParentDockID = dock.ID;
            ((TableDesktopContainer)control).id_Portal = portalComponent.Identifier;
            ((TableDesktopContainer)control).width = portalComponent.Width;
            ((TableDesktopContainer)control).height = portalComponent.Height;

            // Only newly created docks pass true; rebuilt docks keep the container's own setting.
            if (showConfig)
            {
                ((TableDesktopContainer)control).showConfig = true;
            }

            ((TableDesktopContainer)control).ConfigurationChanged += new TableDesktopContainer.ConfigurationChangedEventHandler(TabbedDock_ConfigurationChanged);

            // Each case copies the parameters its type uses and sets contentNumber to the type
            // constant; an unknown type leaves both unset.
            switch ((int)portalComponent.Type)
            {
                case PortalComponentType.Weather:
                    ((TableDesktopContainer)control).param1 = portalComponent.Parameter_1;
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.Weather;
                    break;
                case PortalComponentType.cSupportBlog:
                    ((TableDesktopContainer)control).param1 = portalComponent.Parameter_1;
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.cSupportBlog;
                    break;
                case PortalComponentType.URLViewer:
                    ((TableDesktopContainer)control).param1 = portalComponent.Parameter_1;
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.URLViewer;
                    break;
                case PortalComponentType.ReportViewer:
                    ((TableDesktopContainer)control).param1 = portalComponent.Parameter_1;
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.ReportViewer;
                    break;
                case PortalComponentType.RSSViewer:
                    ((TableDesktopContainer)control).param1 = portalComponent.Parameter_1;
                    ((TableDesktopContainer)control).param2 = portalComponent.Parameter_2;
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.RSSViewer;
                    break;
                case PortalComponentType.RepGoals:
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.RepGoals;
                    break;
                case PortalComponentType.KnowledgeSearch:
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.KnowledgeSearch;
                    break;
                case PortalComponentType.FavoriteQueries:
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.FavoriteQueries;
                    break;
                case PortalComponentType.QueryChartViewer:
                    ((TableDesktopContainer)control).param1 = portalComponent.Parameter_1;
                    ((TableDesktopContainer)control).param2 = portalComponent.Parameter_2;
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.QueryChartViewer;
                    break;
                case PortalComponentType.QueryViewer:
                    ((TableDesktopContainer)control).param1 = portalComponent.Parameter_1;
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.QueryViewer;
                    break;
                case PortalComponentType.ConfigurationItemRelationshipViewer:
                    ((TableDesktopContainer)control).param1 = portalComponent.Parameter_1;
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.ConfigurationItemRelationshipViewer;
                    break;
                case PortalComponentType.TwitterViewer:
                    ((TableDesktopContainer)control).param1 = portalComponent.Parameter_1;
                    ((TableDesktopContainer)control).param2 = portalComponent.Parameter_2;
                    ((TableDesktopContainer)control).contentNumber = PortalComponentType.TwitterViewer;
                    break;
                default:
                    break;
            }

            return control;
        }

        /// <summary>
        /// A Close command saves the layout at once. Passing null as the event arguments is
        /// possible because RadDockLayout1_SaveDockLayout does not read them.
        /// </summary>
        private void dock_Command(object sender, DockCommandEventArgs e)
        {
            switch (e.Command.Name)
            {
                case ("Close"):
                    // The save drops the closed dock's component from the dashboard, which is why
                    // closing needs no separate delete.
                    RadDockLayout1_SaveDockLayout(sender, null);
                    break;
            }
        }

        /// <summary>
        /// Makes a dock post back asynchronously when it is moved or one of its server commands
        /// runs, refreshing UpdatePanel1 instead of the whole page.
        /// </summary>
        private void CreateSaveStateTrigger(RadDock dock)
        {
            // Without these flags, moves and closes would stay on the client and
            // RadDockLayout1_SaveDockLayout would not run for them.
            dock.AutoPostBack = true;
            dock.CommandsAutoPostBack = true;

            // Two triggers are needed because a position change and a command are separate dock
            // events.
            var trigger1 = new AsyncPostBackTrigger();
            trigger1.ControlID = dock.ID;
            trigger1.EventName = "DockPositionChanged";
            UpdatePanel1.Triggers.Add(trigger1);

            var trigger2 = new AsyncPostBackTrigger();
            trigger2.ControlID = dock.ID;
            trigger2.EventName = "Command";
            UpdatePanel1.Triggers.Add(trigger2);
        }

        /// <summary>
        /// Rebuilds the tab on every request, because dynamically created docks must be added again
        /// before view state and dock events are processed. It also chooses among dock tab, view
        /// tab and not-found states, and on first load seeds the availability controls.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            // Admins still in the configuration wizard are redirected on first load only;
            // postbacks go ahead.
            if(!IsPostBack)
            {
                if (CurrentRepProxyService.IsAdmin && CurrentRepProxyService.SupportRepresentative.ShowConfigurationWizard && !CurrentRepProxyService.ConfigurationWizardScreenExited)
                {
                    Response.Redirect("~/Configuration/Wizard.aspx");
                }
            }

            // Counted on every request; Page_Load and the view-tab height below both use it.
            activeAlertsCount = AlertCollectionService.GetActiveAlertsForRep(new AlertLoadSpan(false), new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier)).Count;

            NewDashboard dashboard = CurrentRepProxyService.SupportRepresentative.Dashboards.Find(d => d.Identifier == DashboardId);
            NewDashboardCollection availableDashboards = NewDashboardCollectionService.GetAllAvailableDashboardsForRep(CurrentRepProxyService.SupportRepresentative, new NewDashboardLoadSpan(false));

            // dockFound is false when DashboardId matched nothing or the rep may no longer see
            // that dashboard, which leads to the notification-bar branch.
            bool dockFound = availableDashboards.Contains(dashboard);
            // Editing requires a saved author who is either the current rep or, for a shared
            // dashboard, a rep with the Tab_Edit_Shared role.
            bool canModify = dashboard != null && !dashboard.Author.IsNew && (dashboard.Author == CurrentRepProxyService.SupportRepresentative || (dashboard.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Tab_Edit_Shared)));

            if (dockFound && dashboard != null && !dashboard.IsViewTab)
            {
                // The saved layout is parsed only on first load; postbacks reuse the Session list
                // kept current by RadDockLayout1_SaveDockLayout.
                if (!this.Page.IsPostBack)
                {
                    List<DockState> states = new List<DockState>();
                    // A layout such as "s1|s2|" splits into "s1", "s2" and "", and the trailing
                    // empty piece is skipped by the Trim check.
                    String[] tmpStates = dashboard.DashboardLayout.Split('|');
                    for (int index = 0; index < tmpStates.Length; index++)
                    {
                        String state = tmpStates[index];
                        if (state.Trim() != String.Empty)
                        {
                            DockState dockState = DockState.Deserialize(state);
                            states.Add(dockState);
                        }
                    }
                    CurrentDockStates = states;
                }

                PortalComponentLoadSpan pcLoadSpan = new PortalComponentLoadSpan(true);

                var portalComponentCollection = dashboard.PortalComponents;

                // Each state's Tag holds its component's identifier as text, so Int32.Parse
                // recovers it; a state whose component is no longer on the dashboard produces no
                // dock.
                for (int i = 0; i < CurrentDockStates.Count; i++)
                {
                    int idFromTag = Int32.Parse(CurrentDockStates[i].Tag);
                    var pc = portalComponentCollection.Find(p => p.Identifier == idFromTag);
                    if (pc != null)
                    {
                        // Writes the current component name into the Session state, so a rename
                        // also shows in the restored layout.
                        CurrentDockStates[i].Title = pc.Name;

                        var dock = CreateRadDockFromState(pc, CurrentDockStates[i], canModify);
                        this.RadDockLayout1.Controls.Add(dock);
                        // The trigger needs the dock's ID, so it is added after the dock exists.
                        CreateSaveStateTrigger(dock);
                    }
                }

                IsViewTab = false;
                uxDiv_NotificationBar.Visible = false;
            }
            else if (dockFound && dashboard != null && dashboard.IsViewTab)
            {
                // A view tab hides the dock zone and shows the query viewer panel in its place.
                RadDockZone1.Visible = false;
                uxPanel_View.Visible = true;
                // 7px of top padding is added only while the rep has active dashboard alerts.
                uxPanel_View.Style.Add(System.Web.UI.HtmlTextWriterStyle.PaddingTop,
                    CurrentRepProxyService.SupportRepresentative.ActiveDashboardAlerts.Count > 0 ? "7px" : "0px");
                uxImageButton_MinimizeView.Visible = canModify;
                if (activeAlertsCount > 0)
                {
                    // With 2 alerts, SetViewerOffset(2, 2) gives 245; with 5 alerts the row count
                    // is capped at 3 and the result is 305.
                    uxQueryEngine_Viewer.HeightOffset = SetViewerOffset(activeAlertsCount, (activeAlertsCount >= 3 ? 3 : activeAlertsCount));
                }
                else
                {
                    // 95 equals what SetViewerOffset returns when there are no alerts.
                    uxQueryEngine_Viewer.HeightOffset = 95;
                }
                IsViewTab = true;

                // One trigger instance is added to several panels so that a pick in the query
                // picker refreshes each of them.
                var trigger = new AsyncPostBackTrigger();
                trigger.ControlID = this.uxQueryPicker.UniqueID;
                trigger.EventName = "SelectedValueChanged";
                // Only the viewer's panels that the page shows already (those of the view shown): the pick refreshes the
                // viewer's own panel, uxUpdatePanel_Viewer, which brings in the others.
                var shownQuery = this.uxQueryEngine_Viewer.SelectedQuery;
                if (shownQuery != null && shownQuery.Categorized)
                    this.uxQueryEngine_Viewer.CategorizedTreeViewUpdatePanel.Triggers.Add(trigger);
                if (shownQuery != null && !shownQuery.IsNew)
                    this.uxQueryEngine_Viewer.FlatViewUpdatePanel.Triggers.Add(trigger);

                // uxup_Components is refreshed on every pick, whatever query is shown.
                uxup_Components.Triggers.Add(trigger);

                uxDiv_NotificationBar.Visible = false;
            }
            else if (!dockFound && CurrentRepProxyService.SupportRepresentative.Dashboards.Count > 0)
            {
                // The notification bar appears only when the rep has some dashboards but the
                // requested one is unavailable; a rep with none gets neither this nor the docks.
                uxDiv_NotificationBar.Visible = true;
                // FullScreen is the master that Page_PreInit chose for view tabs.
                if (this.Master is Fenvolia.Desktop.MasterPages.FullScreen)
                {
                    ((Fenvolia.Desktop.MasterPages.FullScreen)this.Master).ShowPageMenu = false;
                }
            }

            // On first load the dashboard is copied into Session, and the availability drop-down
            // is set up from its sharing state.
            if (dashboard != null && !IsPostBack)
            {
                CurrentDashboard = dashboard;
                if (CurrentDashboard.Author.Identifier != CurrentRepProxyService.SupportRepresentative.Identifier)
                {
                    // Reps other than the author lose the drop-down's first entry.
                    uxDropDownList_Availability.Items.RemoveAt(0);
                }

                if (uxDropDownList_Availability.Items.Count > 1)
                {
                    uxDropDownList_Availability.ClearSelection();
					// The second entry is selected when the dashboard is team-wide or already has
					// rep or group restrictions; otherwise the first is selected.
					uxDropDownList_Availability.SelectedIndex = (dashboard.TeamDashboard || dashboard.SupportRepresentativesWithAccess.Count > 0 || dashboard.GroupsWithAccess.Count > 0 ? (1) : (0));
                    // The restriction grid shows only when the options panel is visible and the
                    // selected value is "1".
                    uxPanel_Availability.Visible = uxPanel_AvailabilityOptions.Visible && uxDropDownList_Availability.SelectedValue == "1";
                }
                else if (uxDropDownList_Availability.Items.Count == 0)
                {
                    // With no entries left, the whole availability section is hidden; with one
                    // entry, neither branch runs and that entry stays selected.
                    uxPanel_AvailabilityOptions.Visible = false;
                }

                // The rep's default dashboard cannot have its availability changed.
                uxDropDownList_Availability.Enabled = !CurrentDashboard.IsDefault;
            }
        }

        /// <summary>
        /// Returns the viewer's height offset: 95 plus, when alerts exist, 30 per alert row plus
        /// 90, with one extra row added once there are more than three alerts.
        /// </summary>
        private int SetViewerOffset(int alertCount, int rowCount)
        {
            int result = 0;
            if (alertCount > 0)
            {
                // alertCount 5 with rowCount 3 gives (1+3)*30+90 = 210, and the method returns
                // 305; alertCount 1 gives 1*30+90 = 120 and returns 215.
                result = ((alertCount > 3 ? (1 + rowCount) : rowCount) * 30) + 90;
            }
            return 95 + result;
        }



        /// <summary>
        /// Reloads the cached rep so that ActiveDashboardAlerts reflects the change before the
        /// alert bar is re-evaluated.
        /// </summary>
        protected void uxAlertViewer_AlertsCountChanged(object sender, EventArgs e)
        {
            CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

            // Only a view tab has a query viewer to refresh.
            if(IsViewTab)
                uxQueryEngine_Viewer.RefreshView();

            uxDiv_AlertBar.Visible = CurrentRepProxyService.SupportRepresentative.ActiveDashboardAlerts.Count > 0;
        }

        /// <summary>
        /// The picked tree node's Value is a query id, which is loaded through the query cache and
        /// becomes the viewer's query; the Make Default button reappears for it.
        /// </summary>
        protected void uxQueryPicker_SelectedValueChanged(object sender, RadTreeNodeEventArgs e)
        {
            uxQueryEngine_Viewer.SelectedQuery = Utilities.GetQueryFromCache(Int32.Parse(e.Node.Value), new QueryLoadSpan(true));
            uxDiv_MakeDefault.Visible = true;
            uxQueryEngine_Viewer.LoadQuery();
            LoadSelectedQuery();
            // The viewer panel is refreshed explicitly, since the pick changes its content during
            // an async postback.
            uxUpdatePanel_Viewer.Update();
        }

        /// <summary>
        /// Syncs the picker, the hidden selected-view id, the chart menu and the search box with
        /// the viewer's query. A saved query turns them on with its values; a new, unsaved one
        /// clears and hides them.
        /// </summary>
        public void LoadSelectedQuery()
        {
            if (!uxQueryEngine_Viewer.SelectedQuery.IsNew)
            {
                this.uxRadMenu_NewChart.Visible = true;

                uxQueryPicker.SelectedQuery = uxQueryEngine_Viewer.SelectedQuery.Identifier.ToString();
                uxQueryPicker.SelectedQueryName = uxQueryEngine_Viewer.SelectedQuery.DisplayName;

                uxHiddenField_SelectedViewId.Value = uxQueryEngine_Viewer.SelectedQuery.Identifier.ToString();

                QueryChartLoadSpan qcLs = new QueryChartLoadSpan();
                qcLs.Title.Load = true;
                qcLs.IsChart.Load = true;
                qcLs.ChartType.Load = true;
                qcLs.GaugeType.Load = true;
                qcLs.Query.ViewName.Load = true;

                // The menu's first root item lists this query's charts and must exist, like the
                // second root item used below, or the indexing throws.
                uxRadMenu_NewChart.Items[0].Items.Clear();
                bool first = false;
                // The loop uses the id just written to the picker, so the menu lists charts of the
                // query now shown.
                foreach(QueryChart chart in QueryChartCollectionService.GetForQuery(qcLs, CurrentRepProxyService.SupportRepresentative, new Query(Int32.Parse(uxQueryPicker.SelectedQuery))))
                {
                    first = true;
                    RadMenuItem item = new RadMenuItem();
                    item.Text = chart.ToString();
                    // Each chart item opens the chart viewer in a new window with FullScreen=true
                    // and that chart's id.
                    item.NavigateUrl = string.Format("javascript:void(window.open('{0}?FullScreen=true&QueryChartId={1}'));", this.ResolveClientUrl("~/Desktop/ComponentPages/QueryChartViewer.aspx"), chart.Identifier);
                    uxRadMenu_NewChart.Items[0].Items.Add(item);
                }

                // The first flag ends up true when at least one chart was found, so an empty chart
                // list hides the item.
                this.uxRadMenu_NewChart.Items[0].Visible = first;
                // The second root item is shown to reps who may create private or shared charts.
                this.uxRadMenu_NewChart.Items[1].Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Private) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Shared);
                uxUpdatePanel_Search.Visible = true;
            }
            else
            {
                uxRadMenu_NewChart.Visible = false;
                uxUpdatePanel_Search.Visible = false;
                uxQueryPicker.SelectedQuery = String.Empty;
                uxQueryPicker.SelectedQueryName = String.Empty;

                uxHiddenField_SelectedViewId.Value = String.Empty;
            }
        }

        public void ReloadQueryPicker()
        {
            uxQueryPicker.RenderStart();
        }

        /// <summary>
        /// Appends the posted term to the viewer's quick searches and runs the search; clearing the
        /// hidden field makes the same term typed again raise ValueChanged once more.
        /// </summary>
        protected void uxHiddenField_Search_ValueChanged(object sender, EventArgs e)
        {
            uxQueryEngine_Viewer.QuickSearches.Add(uxHiddenField_Search.Value.Trim());
            uxHiddenField_Search.Value = "";
            // The box goes back to the literal text "Search".
            uxTextBox_Search.Text = "Search";
            uxQueryEngine_Viewer.HandleSearch();
            uxUpdatePanel_Viewer.Update();
        }

        /// <summary>
        /// Adds an advanced filter. Unless searching within results, both quick and advanced
        /// searches are cleared first, so the new filter replaces the earlier ones.
        /// </summary>
        protected void uxHiddenField_AdvancedSearchFilter_ValueChanged(object sender, EventArgs e)
        {
            // Boolean.Parse accepts only "true" or "false" in any letter case; an empty or other
            // value throws FormatException.
            if (!Boolean.Parse(uxHiddenField_SearchWithinResults.Value))
            {
                uxQueryEngine_Viewer.QuickSearches.Clear();
                uxQueryEngine_Viewer.AdvancedSearches.Clear();
            }
            uxQueryEngine_Viewer.AdvancedSearches.Add(uxHiddenField_AdvancedSearchFilter.Value.Trim());
            uxHiddenField_AdvancedSearchFilter.Value = "";
            uxQueryEngine_Viewer.HandleSearch();
            uxUpdatePanel_Viewer.Update();
        }

        /// <summary>
        /// Turns the current dashboard into a view tab that shows the given query, then reloads the
        /// page. The posted value must be a query id, and it is cleared at once so a repeat post
        /// raises ValueChanged again.
        /// </summary>
        protected void uxHiddenField_MaximizeView_ValueChanged(object sender, EventArgs e)
        {
            int queryId = Int32.Parse(uxHiddenField_MaximizeView.Value);
            uxHiddenField_MaximizeView.Value = string.Empty;
            try
            {
                // Passes null for the rep, unlike the Make Default button, which passes the
                // current rep.
                QueryService.SetDefaultQueryForRepDashboard(new Query(queryId), new NewDashboard(CurrentDashboard.Identifier), null);
                CurrentDashboard.IsViewTab = true;
                NewDashboardService.Save(CurrentDashboard);

                CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

                // Reloading the cached rep before redirecting lets Page_PreInit see IsViewTab and
                // choose the full-screen master. The ThreadAbortException raised by Redirect(url,
                // true) is rethrown after the empty catch, while any other failure is swallowed
                // and the page renders unchanged.
                Response.Redirect(Request.Url.ToString(), true);
            }
            catch { }
        }

        /// <summary>
        /// Matches docks by control ID, which for these docks equals their UniqueName.
        /// </summary>
        bool DockZoneContains(RadDockZone radDockZone, RadDock radDock)
        {
            foreach (RadDock dock in radDockZone.Docks)
            {
                if (radDock.ID == dock.ID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the page's script on every request and shows one-off messages on first load. It
        /// toggles the alert bar from the count that Page_Init gathered.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region CSupport2.7 Code

            ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(this.ResolveUrl("TabbedDock.aspx.js")));

            if (!this.Page.IsPostBack && !string.IsNullOrEmpty(this.Page.Request.QueryString["DuplicateName"]))
            {
                // The name from the query string is URL-decoded and then JavaScript-encoded, so
                // quotes in a tab name cannot break the alert string.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(),
                     "DuplicateEntryException",
                     String.Format("alert('A tab with the name \"{0}\" already exists.'); ",
                         HttpUtility.JavaScriptStringEncode(HttpUtility.UrlDecode(this.Page.Request.QueryString["DuplicateName"]))),
                     true);
            }

            if (!IsPostBack && IsViewTab)
            {
                // Repeats the edit-rights rule from Page_Init against the Session copy of the
                // dashboard.
                uxImageButton_MinimizeView.Visible = CurrentDashboard != null && !CurrentDashboard.Author.IsNew && (CurrentDashboard.Author == CurrentRepProxyService.SupportRepresentative || (CurrentDashboard.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Tab_Edit_Shared)));
            }

            // The bar's previous visibility comes from view state; when it changes from hidden to
            // shown on a postback, the alert viewer is told that the count changed.
            bool prevmarker = uxDiv_AlertBar.Visible;
            uxDiv_AlertBar.Visible = activeAlertsCount > 0;
            if (this.Page.IsPostBack && !prevmarker && uxDiv_AlertBar.Visible)
                uxAlertViewer.fireCountChanged = true;

            if (!this.Page.IsPostBack && !String.IsNullOrEmpty(this.Page.Request.QueryString["ShowAvailability"]) && this.Page.Request.QueryString["ShowAvailability"] == "true")
            {
                // The ticks in the key make each registration unique, so ScriptManager never drops
                // it as a duplicate.
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), String.Format("showAvailability_{0}", DateTime.Now.Ticks), "showAvailability();", true);
            }

            #endregion
        }

        #region RadDockLayout Events

        /// <summary>
        /// Tells RadDockLayout where each dock belongs by giving its zone and index from the
        /// Session states, keyed by UniqueName, the same value the docks use as their IDs.
        /// </summary>
        protected void RadDockLayout1_LoadDockLayout(object sender, DockLayoutEventArgs e)
        {
            foreach (DockState state in CurrentDockStates)
            {
                e.Positions[state.UniqueName] = state.DockZoneID;
                e.Indices[state.UniqueName] = state.Index;
            }
        }

        /// <summary>
        /// Captures the registered docks' states into Session on every call. On postbacks, while
        /// the dock zone is visible, it also persists the layout and removes components that have
        /// no dock any more.
        /// </summary>
        protected void RadDockLayout1_SaveDockLayout(object sender, DockLayoutEventArgs e)
        {
            // Passing true leaves closed docks out, so a closed dock's component falls into the
            // removal list below.
            CurrentDockStates = RadDockLayout1.GetRegisteredDocksState(true);

            // View tabs set RadDockZone1.Visible to false in Page_Init and so skip persistence.
            // Hiding the zone with CSS in the availability panel does not change Visible.
            if (this.Page.IsPostBack && RadDockZone1.Visible)
            {
                List<int> currentPortalComponentList = new List<int>();
                List<int> toRemovePortalComponentList = new List<int>();

                StringBuilder builder = new StringBuilder();
                // Every state is followed by a pipe, so two docks give "s1|s2|"; Page_Init skips
                // the empty piece when reading the layout back.
                for (int i = 0; i < CurrentDockStates.Count; i++)
                {
                    builder.Append(CurrentDockStates[i].ToString());
                    builder.Append("|");
                }

                NewDashboard dashboard = CurrentRepProxyService.SupportRepresentative.Dashboards.Find(d => d.Identifier == DashboardId);

                // Collects the identifiers of components that still have a dock, using the Tag set
                // when the dock was created.
                for (int i = 0; i < CurrentDockStates.Count; i++)
                {
                    int idFromTag = Int32.Parse(CurrentDockStates[i].Tag);
                    var pc = dashboard.PortalComponents.Find(p => p.Identifier == idFromTag);
                    if (pc != null)
                    {
                        currentPortalComponentList.Add(idFromTag);
                    }
                }

                // Any component on the dashboard that is missing from that list, such as the one
                // behind a closed dock, is marked for removal.
                foreach (Fenvolia.cSupport.Entities.PortalComponent currentPortalComponent in dashboard.PortalComponents)
                {
                    if (!currentPortalComponentList.Contains(currentPortalComponent.Identifier))
                    {
                        toRemovePortalComponentList.Add(currentPortalComponent.Identifier);
                    }
                }

                dashboard.DashboardLayout = builder.ToString();

                foreach (int portalComponentId in toRemovePortalComponentList)
                {
                    // Removal uses a new instance carrying only the identifier.
                    dashboard.PortalComponents.Remove(new PortalComponent(portalComponentId));
                }

                //Cannot serialize Height
                if (dashboard.DashboardLayout.Contains(@"""Height"":null"))
                {
                    // For example, "Height":null is stored as "Height":"".
                    dashboard.DashboardLayout = dashboard.DashboardLayout.Replace(@"""Height"":null", @"""Height"":""""");
                }

                NewDashboardService.Save(dashboard);
                // The cached rep is reloaded so the next Find returns the saved dashboard.
                CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            }
        }
        #endregion

        /// <summary>
        /// Raised when the client writes a component type into uxHiddenField_AddDock; the new dock
        /// is added to the zone and given the same save triggers as restored docks.
        /// </summary>
        protected void uxHiddenField_AddDock_ValueChanged(object sender, EventArgs e)
        {
            var d = this.CreateRadDock();
            this.RadDockZone1.Controls.Add(d);
            CreateSaveStateTrigger(d);
        }

        /// <summary>
        /// Applies a container's edited settings to its dock: title, width and the command names
        /// that carry parameters. The edited values reach this handler through the event arguments.
        /// The dock is found through ParentDockID, which CreatePortalComponentControl set to the
        /// dock's ID.
        /// </summary>
        void TabbedDock_ConfigurationChanged(object sender, Fenvolia.Desktop.UserControls.ConfigurationChangedEventArgs e)
        {
            foreach (RadDock dock in RadDockLayout1.RegisteredDocks)
            {
                if (dock.ID == e.ParentDockID)
                {
                    // Width is a percentage here too, so a value of 33 gives a 33% dock.
                    dock.Width = Unit.Percentage((double)e.Width);
                    dock.Title = e.Title;

                    if (e.PortalComponentType == PortalComponentType.QueryChartViewer || e.PortalComponentType == PortalComponentType.QueryViewer)
                    {
                        if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Alert_Author))
                        {
                            // Alert commands exist only for role holders, so a dock built without
                            // the role has none to rename.
                            DockCommand alert = dock.Commands.Find(dc => dc.Name.StartsWith("Alert|"));
                            if (alert != null)
                            {
                                alert.Name = String.Format("Alert|{0}={1}", e.PortalComponentType == PortalComponentType.QueryChartViewer ? "QueryChartId" : "QueryId", e.Parameter1);
                            }
                        }

                        if (e.PortalComponentType == PortalComponentType.QueryViewer)
                        {
                            DockCommand maximize = dock.Commands.Find(dc => dc.Name.StartsWith("Maximize|"));
                            if (maximize != null)
                            {
                                // An emptied Parameter1 renames an existing maximize command to
                                // "Maximize|", while a new one is added only when Parameter1 has a
                                // value.
                                maximize.Name = String.Format("Maximize|{0}", e.Parameter1);
                            }
                            else if (!String.IsNullOrEmpty(e.Parameter1))
                            {
                                DockCommand maximizeButton = new DockCommand();
                                maximizeButton.AutoPostBack = false;
                                maximizeButton.CssClass = "arrowButton";
                                maximizeButton.Text = "Maximize in Tab";
                                maximizeButton.Name = String.Format("Maximize|{0}", e.Parameter1);

                                maximizeButton.OnClientCommand = "commandHandler";
                                dock.Commands.Add(maximizeButton);
                            }
                        }
                    }

                    // This component is built from the event values only to compute the
                    // full-screen address and is not saved in this method; Height 0 makes that
                    // address carry Height=0. PortalId must be numeric or Int32.Parse throws.
                    var pc = new PortalComponent(Int32.Parse(e.PortalId));
                    pc.Name = e.Title;
                    pc.Parameter_1 = e.Parameter1;
                    pc.Parameter_2 = e.Parameter2;
                    pc.Width = e.Width;
                    pc.Height = 0;
                    pc.Type = e.PortalComponentType;

                    // Commands are found by their name prefix, because their names change whenever
                    // parameters do.
                    DockCommand fullScreenButton = dock.Commands.Find(dc => dc.Name.StartsWith("FullScreen|"));
                    if (fullScreenButton != null)
                    {
                        fullScreenButton.Name = String.Format("FullScreen|{0}", GetFullScreenUrl(pc));
                    }

                    //Update Session State
                    this.CurrentDockStates = RadDockLayout1.GetRegisteredDocksState(true);
                    // Saving the states keeps the Session layout in step with the new title and
                    // width, and the components panel is refreshed so the renamed commands render.
                    uxup_Components.Update();
                    break;
                }
            }
        }

        #region UpdatePanel Events
        /// <summary>
        /// Makes the viewed query the current rep's default for this dashboard and hides the
        /// button, which uxQueryPicker_SelectedValueChanged shows again on the next pick.
        /// </summary>
        protected void uxImageButton_MakeDefault_Click(object sender, EventArgs e)
        {
            QueryService.SetDefaultQueryForRepDashboard(
                new Query(uxQueryEngine_Viewer.SelectedQuery.Identifier),
                new NewDashboard(DashboardId),
                new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier)
                );
            HideMakeDefault();
        }

        /// <summary>
        /// Adds the viewed query to the rep's favorites, swaps the add and remove buttons, and
        /// reloads the cached rep so its favorites reflect the change.
        /// </summary>
        protected void uxImageButton_AddToFavorites_Click(object sender, EventArgs e)
        {
            QueryService.AddFavoriteQueryForRep(
                new Query(uxQueryEngine_Viewer.SelectedQuery.Identifier),
                new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier)
                );
            CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            uxDiv_AddToFavorites.Visible = false;
            uxDiv_RemoveFromFavorites.Visible = true;
            uxQueryPicker.AddFavoriteView();
        }

        /// <summary>
        /// The reverse of uxImageButton_AddToFavorites_Click, with the same cache reload and button
        /// swap.
        /// </summary>
        protected void uxImageButton_RemoveFromFavorites_Click(object sender, EventArgs e)
        {
            QueryService.RemoveFavoriteQueryForRep(
                new Query(uxQueryEngine_Viewer.SelectedQuery.Identifier),
                new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier)
                );
            CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            uxDiv_AddToFavorites.Visible = true;
            uxDiv_RemoveFromFavorites.Visible = false;
            uxQueryPicker.RemoveFavoriteView();
        }

        /// <summary>
        /// Opens the availability editor, hiding the docks, the view and the query options.
        /// </summary>
        protected void uxButton_ShowAvailability_OnClick(object sender, EventArgs e)
        {
            uxPanel_AvailabilityOptions.Visible = true;
            uxPanel_Buttons.Visible = true;
            uxPanel_Availability.Visible = uxPanel_AvailabilityOptions.Visible && uxDropDownList_Availability.SelectedValue == "1";
            // The dock zone is hidden with CSS rather than Visible, so its docks still render and
            // RadDockLayout1_SaveDockLayout keeps persisting on these postbacks.
            RadDockZone1.Style[HtmlTextWriterStyle.Display] = "none";
            uxPanel_View.Visible = false;
            uxPanel_QueryOptions.Visible = false;
            // Runs a client script on load that clears the disabled attribute on the first form.
            ScriptManager.RegisterStartupScript(
                this.Page,
                this.Page.GetType(),
                "handleFull",
                "$('form:first').attr('disabled', false);",
                true);
        }

        /// <summary>
        /// Keeps the restriction grid's visibility tied to the value "1", as in Page_Init and the
        /// Show Availability button.
        /// </summary>
        protected void uxDropDownList_Availability_SelectedIndexChanged(object sender, EventArgs e)
        {
            uxPanel_Availability.Visible = uxPanel_AvailabilityOptions.Visible && uxDropDownList_Availability.SelectedValue == "1";
        }

        /// <summary>
        /// Leaves the editor without saving; restrictions already added or removed remain in the
        /// Session copy of the dashboard.
        /// </summary>
        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            // The three panels are hidden in one chained assignment.
            uxPanel_Availability.Visible = uxPanel_AvailabilityOptions.Visible = uxPanel_Buttons.Visible = false;
            RadDockZone1.Style[HtmlTextWriterStyle.Display] = string.Empty;
            this.uxPanel_View.Visible = IsViewTab;
            if (IsViewTab)
            {
                this.uxQueryEngine_Viewer.QueryGrid.Rebind();
                uxPanel_QueryOptions.Visible = true;
            }
            uxRadMenu_NewChart.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Private) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Shared);
            // Same edit-rights rule as in Page_Init.
            uxImageButton_MinimizeView.Visible = CurrentDashboard != null && !CurrentDashboard.Author.IsNew && (CurrentDashboard.Author == CurrentRepProxyService.SupportRepresentative || (CurrentDashboard.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Tab_Edit_Shared)));
        }

        /// <summary>
        /// Saves the tab's name and availability. Value "0" clears all access, and value "1" copies
        /// the Session restrictions. Afterwards the dashboard is added to the dashboard list of
        /// each permitted rep and group member who lacks it.
        /// </summary>
        protected void uxButton_Finish_Click(object sender, EventArgs e)
        {
            // A new instance with only the identifier is saved, so only the members set below are
            // written.
            NewDashboard dashboard = new NewDashboard(DashboardId);

            dashboard.LoadSpan.Author.Load = true;

            bool saveTab = false;
            // An empty name box keeps the existing name and avoids the redirect at the end.
            if (!String.IsNullOrEmpty(uxTextBox_Name.Text))
            {
                dashboard.Name = uxTextBox_Name.Text;
                uxTextBox_Name.Text = String.Empty;
                uxTextBox_Name.Focus();

                saveTab = true;
            }

            // Value "0" clears both access lists; the Dirty state makes the save write the empty
            // collections instead of ignoring them.
            if (uxDropDownList_Availability.SelectedValue == "0")//Only me
            {
                dashboard.TeamDashboard = false;
                dashboard.LoadSpan.GroupsWithAccess.Load = true;
                dashboard.LoadSpan.SupportRepresentativesWithAccess.Load = true;

                dashboard.GroupsWithAccess = new GroupCollection();
                dashboard.SupportRepresentativesWithAccess = new SupportRepresentativeCollection();

                dashboard.GroupsWithAccess.LoadSpan.SetState(LoadSpanState.Dirty);
                dashboard.SupportRepresentativesWithAccess.LoadSpan.SetState(LoadSpanState.Dirty);
            }
            else if (uxDropDownList_Availability.SelectedValue == "1")//Team
            {
                // TeamDashboard becomes true only when there are no explicit group or rep
                // restrictions; any restriction makes the tab limited to those.
                dashboard.TeamDashboard = CurrentDashboard.GroupsWithAccess.Count == 0 && CurrentDashboard.SupportRepresentativesWithAccess.Count == 0;
                dashboard.GroupsWithAccess = CurrentDashboard.GroupsWithAccess;
                dashboard.SupportRepresentativesWithAccess = CurrentDashboard.SupportRepresentativesWithAccess;
            }
            try
            {
                NewDashboardService.Save(dashboard);

                // Sharing needs each permitted rep to hold the dashboard in their own list, so it
                // is added wherever it is missing.
                if (uxDropDownList_Availability.SelectedValue == "1")
                {
                    SupportRepresentative repsWithAccess = new SupportRepresentative();
                    SupportRepresentativeLoadSpan repLoadSpan;
                    Group groupsWithAccess = new Group();
                    GroupLoadSpan groupLoadSpan;
                    foreach (SupportRepresentative rep in dashboard.SupportRepresentativesWithAccess)
                    {
                        repLoadSpan = new SupportRepresentativeLoadSpan();
                        repLoadSpan.Dashboards.Load = true;
                        try
                        {
                            // A rep who fails to load or save is skipped and the loop goes on.
                            repsWithAccess = SupportRepresentativeService.Get(rep.Identifier, repLoadSpan);
                            if (!repsWithAccess.Dashboards.Contains(dashboard))
                            {
                                repsWithAccess.Dashboards.Add(new NewDashboard(dashboard.Identifier));
                                SupportRepresentativeService.Save(repsWithAccess);
                            }
                        }
                        catch { continue; }
                    }

                    foreach (Group group in dashboard.GroupsWithAccess)
                    {
                        groupLoadSpan = new GroupLoadSpan();
                        groupLoadSpan.SupportRepMembers.Dashboards.Load = true;
                        try
                        {
                            // Group members are loaded with their dashboards so that membership is
                            // checked without another fetch per rep; a failing group is skipped.
                            groupsWithAccess = GroupService.Get(group.Identifier, groupLoadSpan);

                            foreach (SupportRepresentative rep in groupsWithAccess.SupportRepMembers)
                            {
                                if (!rep.Dashboards.Contains(dashboard))
                                {
                                    rep.Dashboards.Add(new NewDashboard(dashboard.Identifier));
                                    SupportRepresentativeService.Save(rep);
                                }
                            }

                        }
                        catch { continue; }
                    }
                }
            }
            catch (DuplicateEntryException dex)
            {
                // A duplicate name shows an alert, reopens the name field with the rejected name,
                // and returns before the editor closes, so the rep can correct the name.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(),
                        "DuplicateEntryException",
                        String.Format("alert('A tab with the name \"{0}\" already exists.'); ", HttpUtility.JavaScriptStringEncode(dex.Parameters.Get("Name"))),
                        true);
                uxLabel_Name.Visible = uxTextBox_Name.Visible = true;
                uxTextBox_Name.Text = dex.Parameters.Get("Name");
                return;
            }

            // On success the editor closes and the tab's normal panels return, as in the Cancel
            // handler.
            uxPanel_Availability.Visible = uxPanel_AvailabilityOptions.Visible = uxPanel_Buttons.Visible = false;
            RadDockZone1.Style[HtmlTextWriterStyle.Display] = string.Empty;
            this.uxPanel_View.Visible = IsViewTab;
            if (IsViewTab)
            {
                this.uxQueryEngine_Viewer.QueryGrid.Rebind();
                uxPanel_QueryOptions.Visible = true;
            }
            uxRadMenu_NewChart.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Private) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Shared);
            uxImageButton_MinimizeView.Visible = CurrentDashboard != null && !CurrentDashboard.Author.IsNew && (CurrentDashboard.Author == CurrentRepProxyService.SupportRepresentative || (CurrentDashboard.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Tab_Edit_Shared)));

            // The cached rep is reloaded so its dashboards reflect the new sharing.
            CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

            // A rename reloads the whole page so the tab shows its new name.
            if (saveTab)
                this.Response.Redirect(Request.Url.ToString(), true);
        }

        /// <summary>
        /// Grid selections are "id:type" values. When the type equals a new Group's RestrictorType,
        /// the group with that id is removed; every other value removes a rep. The first part must
        /// be numeric, and a value with no colon throws IndexOutOfRangeException.
        /// </summary>
        protected void uxLinkButton_RemoveRestriction_Click(object sender, EventArgs e)
        {
            string groupString = new Group().RestrictorType;
            char[] splitter = new char[] { ':' };

            foreach (String restriction in uxGridView_Restrictions.RowSelector.SelectedValues)
            {
                string[] splitRestriction = restriction.Split(splitter);

                if (splitRestriction[1] == groupString)
                {
                    CurrentDashboard.GroupsWithAccess.Remove(new Group(Int32.Parse(splitRestriction[0])));
                }
                else
                {
                    CurrentDashboard.SupportRepresentativesWithAccess.Remove(new SupportRepresentative(Int32.Parse(splitRestriction[0])));
                }
            }

            // Marking both lists dirty makes the later save in uxButton_Finish_Click write them
            // even when nothing else changed.
            CurrentDashboard.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);
            CurrentDashboard.LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Dirty);

            // The selection is cleared before rebinding so the removed rows are not selected any
            // more.
            uxGridView_Restrictions.RowSelector.SelectedValues.Clear();
            uxGridView_Restrictions.RowSelector.ClearSelectedRows(uxGridView_Restrictions);
            uxGridView_Restrictions.DataBind();
        }

        /// <summary>
        /// Copies the picked groups and reps into the Session dashboard and returns to the
        /// restriction grid. Nothing is saved until uxButton_Finish_Click.
        /// </summary>
        protected void uxButton_AddRestriction_Click(object sender, EventArgs e)
        {
            foreach (Group group in uxGroupSelect.SelectedGroups)
            {
                CurrentDashboard.GroupsWithAccess.Add(group);
            }
            CurrentDashboard.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);

            foreach (SupportRepresentative rep in uxRepSelect.SelectedReps)
            {
                CurrentDashboard.SupportRepresentativesWithAccess.Add(rep);
            }
            CurrentDashboard.LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Dirty);

            //Clear the repselectors collections
            uxGroupSelect.SelectedGroups.Clear();
            // Clearing the picker lists keeps the next add from repeating these entries.
            uxRepSelect.SelectedReps.Clear();

            uxPanel_Availability.Visible = true;
            uxPanel_AddRepsOrGroups.Visible = false;
            uxPanel_Buttons.Visible = true;

            uxGridView_Restrictions.DataBind();
        }

        /// <summary>
        /// Opens the group and rep pickers with the current restrictions preselected; Insert(0)
        /// puts them in reverse order.
        /// </summary>
        protected void uxLinkButton_AddRestriction_Click(object sender, EventArgs e)
        {
            uxPanel_AddRepsOrGroups.Visible = true;
            uxPanel_Availability.Visible = false;
            uxPanel_Buttons.Visible = false;

            uxGroupSelect.PreSelectedGroups.Clear();

            foreach (Group group in CurrentDashboard.GroupsWithAccess)
            {
                uxGroupSelect.PreSelectedGroups.Insert(0, group);
            }

            uxRepSelect.PreSelectedReps.Clear();

            foreach (SupportRepresentative rep in CurrentDashboard.SupportRepresentativesWithAccess)
            {
                uxRepSelect.PreSelectedReps.Insert(0, rep);
            }
        }

        /// <summary>
        /// Drops the picker choices without touching the Session dashboard and returns to the grid.
        /// </summary>
        protected void uxButton_CancelAdd_Click(object sender, EventArgs e)
        {
            uxGroupSelect.SelectedGroups.Clear();
            uxRepSelect.SelectedReps.Clear();

            uxPanel_AddRepsOrGroups.Visible = false;
            uxPanel_Buttons.Visible = true;
            uxPanel_Availability.Visible = true;
        }

        /// <summary>
        /// Index 0 shows the group picker; any other choice shows the rep picker.
        /// </summary>
        protected void uxRadioButtonList_RepOrGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            uxPanel_Groups.Visible = uxRadioButtonList_RepOrGroup.SelectedIndex == 0;
            uxPanel_Reps.Visible = !uxPanel_Groups.Visible;
        }

        #endregion

        /// <summary>
        /// The select method for the restriction grid's data source; it receives the list built in
        /// uxObjectDataSource_Restrictions_Selecting and sorts it in place only when a sort
        /// expression is given.
        /// </summary>
        public static List<IAccessRestrictor> Select(List<IAccessRestrictor> restrictions, string sortExpression)
        {
            if (sortExpression != null && sortExpression != string.Empty)
            {
                Utilities<IAccessRestrictor>.Sort(sortExpression, restrictions);
            }
            return restrictions;
        }

        /// <summary>
        /// Supplies the Session dashboard's restrictions to the grid, groups first and then reps,
        /// as the "restrictions" parameter that Select receives.
        /// </summary>
        protected void uxObjectDataSource_Restrictions_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            List<IAccessRestrictor> restrictions = new List<IAccessRestrictor>();
            foreach (Group group in CurrentDashboard.GroupsWithAccess)
            {
                restrictions.Add(group);
            }

            foreach (SupportRepresentative rep in CurrentDashboard.SupportRepresentativesWithAccess)
            {
                restrictions.Add(rep);
            }

            e.InputParameters.Add("restrictions", restrictions);
        }

        /// <summary>
        /// Turns a view tab back into a dock tab and reloads it.
        /// </summary>
        protected void uxImageButton_MinimizeView_Click(object sender, ImageClickEventArgs e)
        {
            // Saving a new instance that carries only the identifier changes just IsViewTab.
            var dashboard = new NewDashboard(CurrentDashboard.Identifier);
            dashboard.IsViewTab = false;
            NewDashboardService.Save(dashboard);
            CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            // The reload passes the dashboard id explicitly, so DashboardId resolves to the same
            // tab and Page_PreInit picks the normal master.
            Response.Redirect(string.Format("~/Desktop/TabbedPages/TabbedDock.aspx?DashboardId={0}", CurrentDashboard.Identifier));
        }
    }
}

/*
 * Serves a page where a support representative builds, edits, copies and saves a chart or gauge
 * over a saved query, keeping the chart being edited in session between postbacks. Choosing a
 * query fills a tree with its columns, whose node values encode "alias:sort expression:filter
 * type"; clicks add date-part, gauge-value and custom children. Nearly every control event ends in
 * DrawSeries, which reads the tree and form, fetches counts and renders a Visifire chart, a
 * Silverlight gauge or an ASP.NET chart, or random demo data when the selection is incomplete.
 * SetSelectedChart maps a stored chart onto the controls; uxButton_Save_Click maps them back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using System.Web.UI.HtmlControls;
using System.Web.UI.SilverlightControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Linq;

using Telerik.Web.UI;
using ChartSeriesType = Telerik.Charting.ChartSeriesType;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.ObjectDataSources;
using Fenvolia.cSupport.Services;
using mivaTix.Framework.Web;
using Fenvolia.Web;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.Data.Access;
using Fenvolia.Desktop.ComponentPages;
using Fenvolia.cSupport.Web.UI;
using System.Text.RegularExpressions;
using Group = Fenvolia.cSupport.Entities.Group;
using GroupCollection = Fenvolia.cSupport.Entities.Collections.GroupCollection;

namespace Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine
{
    /// <summary>
    /// Provides a page where users can create and modify resopnse charts.
    /// </summary>
    public partial class ChartDesigner : LicensedPageBase
    {
        #region Private Page Variables
        /// <summary>
        /// The series type value that renders the word cloud.
        /// </summary>
        private const ChartSeriesType WordCloudSeriesType = (ChartSeriesType)17;

        /// <summary>
        /// Gets whether or not to show Microsoft Silverlight charts.
        /// </summary>
        public bool useSilverlightCharts
        {
            get
            {
                // Both the global configuration switch and the current representative's own
                // preference must be on. If either is off, every drawing method takes its ASP.NET
                // chart path and PopulateChartAndGaugeTypes leaves out the Full, Half and Quarter
                // gauge choices.
                return Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseSilverlightCharts && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.UseSilverlightCharts;
            }
        }

        /// <summary>
        /// Gets whether or not to show a Chart.
        /// </summary>
        public bool IsChart
        {
            get
            {
                // The radio list's values are strings, so the test is textual: "0" means chart
                // mode and anything else, including no selection, counts as gauge mode.
                // HandleGaugeOrChartChange, DrawSeries, DrawGroupSeries and the save handler all
                // branch on this value.
                return uxRadioButtonList_GaugeOrChart.SelectedValue == "0"; // 0: Chart|1: Gauge
            }
        }

        /// <summary>
        /// Gets whether or not the Total node is selected.
        /// </summary>
        public bool IsTotalGauge
        {
            get
            {
                // True only when the picked tree node is the synthetic Total node, which
                // HandleGaugeOrChartChange and the query picker handler add in gauge mode.
                // SelectedNode is read without a null check, so callers must make sure a node is
                // selected first, as uxButton_Save_Click does in its validation.
                return (uxRadTreeView_ChartConfig.SelectedNode.Category == "Total");
            }
        }

        /// <summary>
        /// Gets the maximum gauge value.
        /// </summary>
        public int MaxGaugeValue
        {
            get
            {
                // An empty box means a maximum of 100. Any other text goes through int.Parse, so
                // "250" gives 250 and non-numeric text throws a FormatException. The value becomes
                // the gauge axis maximum and the divisor of the fill percentage in
                // DrawGaugeSeries.
                return (uxTextBox_MaxGaugeValue.Text == string.Empty ? 100 : int.Parse(uxTextBox_MaxGaugeValue.Text));
            }
        }

        /// <summary>
        /// Gets or sets the current query chart loaded in session.
        /// </summary>
        /// <value>
        /// The current query chart loaded in session.
        /// </value>
        protected QueryChart CurrentQueryChart
        {
            get
            {
                // The chart lives under the session key "QueryChart" and is created lazily, so the
                // first read in a fresh session stores an unsaved chart and returns it.
                try
                {
                    if (Session["QueryChart"] == null)
                    {
                        Session["QueryChart"] = new QueryChart();
                    }
                    // If the stored object is not a QueryChart the cast throws. The catch then
                    // clears the slot, and the getter returns a new chart that is not stored, so
                    // the next read creates and stores another fresh one.
                    return (QueryChart)Session["QueryChart"];
                }
                catch
                {
                    Session["QueryChart"] = null;
                }
                return new QueryChart();
            }
            set
            {
                // Setting replaces the whole session object. SetSelectedChart relies on this to
                // swap in a loaded chart or a fresh copy, and Page_Load resets it on every first
                // request so a chart from an earlier page is not reused.
                Session["QueryChart"] = value;
            }
        }
        #endregion

        #region Page Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // On the first GET the session chart is reset to a new one, so the permission check
            // below judges create rights. A chart named in the query string is loaded afterwards
            // by SetSelectedChart, which runs its own checks.
            if (!Page.IsPostBack)
            {
                CurrentQueryChart = new QueryChart();
                // The help block is hidden when the license covers asset management only.
                uxDiv_Help.Visible = !(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.License.IsAssetManagementOnly);
            }

            ((Fenvolia.Desktop.MasterPages.Site)Master.Master).ShowPageMenu = false;

            #region Check Permissions
            // Access is granted in two ways. A new chart needs the private or the shared create
            // role. An existing chart needs a loaded author, permission on its query, and either
            // authorship or, for a shared chart, the shared-edit role. On postbacks this reads the
            // session chart, so a chart loaded by SetSelectedChart is checked again on every
            // request.
            if ((((EntityBase)CurrentQueryChart).IsNew && (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Private) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Shared))) ||
                (!((EntityBase)CurrentQueryChart).IsNew && !((EntityBase)CurrentQueryChart.Author).IsNew && QueryService.HasPermission(CurrentQueryChart.Query, CurrentRepProxyService.SupportRepresentative) &&
                    (((EntityBase)CurrentQueryChart.Author) == ((EntityBase)CurrentRepProxyService.SupportRepresentative) ||
                    (CurrentQueryChart.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Edit_Shared)))))
            {
                uxDiv_NotificationBar.Visible = false;
            }
            else
            {
                // On failure both the designer and the viewer are hidden and the method returns at
                // once, skipping the rest of the setup, including the viewer's height offset. The
                // message adds the edit sentence only when an existing chart was checked.
                uxDiv_Wrapper.Visible = uxDiv_Query.Visible = false;
                uxDiv_NotificationBar.Visible = true;
                uxDiv_NotificationBar.InnerText = string.Format("Permission Denied.{0}", (((EntityBase)CurrentQueryChart).IsNew ? string.Empty : string.Format(" You do not have access to edit this {0}.", (CurrentQueryChart.IsChart ? "chart" : "gauge"))));
                return;
            }
            #endregion

            // Without the shared-create role the second availability option, the team choice, is
            // removed and the availability block hidden. This happens only on the first request,
            // which leaves public saving as the only choice.
            if (!Page.IsPostBack && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Shared))
            {
                uxDropDownList_Availability.Items.Remove(uxDropDownList_Availability.Items[1]);
                uxPlaceHolder_AvailabilityOptions.Visible = false;
            }

            // A QueryId parameter preselects that query. HandleGaugeOrChartChange parses the gauge
            // combo's selected value, so the type lists are filled before it runs.
            if (!Page.IsPostBack && !string.IsNullOrEmpty(Page.Request.QueryString["QueryId"]))
            {
                PopulateChartAndGaugeTypes();
                uxQueryPicker_Manager.SetSelectedQuery(Page.Request.QueryString["QueryId"]);
                HandleGaugeOrChartChange();
            }

            // Determine whether to show the designer or viewer
            if (((EntityBase)uxQueryEngine_Viewer.SelectedQuery).IsNew)
            {
                // The viewer's selected query decides between the designer and the result viewer.
                // uxHiddenField_ChartColumn_ValueChanged sets it before redirecting, and
                // uxButton_Back_Click resets it to a new query.
                uxDiv_Wrapper.Visible = true;
                uxDiv_Query.Visible = false;

                if (!Page.IsPostBack)
                {
                    // On the first designer request the manager links are hidden and the type
                    // lists filled. PopulateChartAndGaugeTypes adds items only to empty lists, so
                    // this call after the QueryId branch adds nothing twice.
                    uxQueryPicker_Manager.ShowManagerLinks = false;
                    PopulateChartAndGaugeTypes();

                    if (!string.IsNullOrEmpty(Request.QueryString["Edit"]) || !string.IsNullOrEmpty(Request.QueryString["EditFromManager"]) || !string.IsNullOrEmpty(Request.QueryString["EditFromView"]))
                    {
                        // The three edit parameters are tried in the order Edit, EditFromManager,
                        // EditFromView, and the first non-empty one wins; for example
                        // "?EditFromView=42" loads chart 42 for editing. int.Parse throws on a
                        // non-numeric value. The same names later decide the client action in
                        // uxButton_Save_Click.
                        int identifier = (!string.IsNullOrEmpty(Request.QueryString["Edit"]) ? int.Parse(Request.QueryString["Edit"]) : (!string.IsNullOrEmpty(Request.QueryString["EditFromManager"]) ? int.Parse(Request.QueryString["EditFromManager"]) : int.Parse(Request.QueryString["EditFromView"])));
                        SetSelectedChart(identifier, false);
                    }
                    else if (!string.IsNullOrEmpty(Request.QueryString["Copy"]))
                    {
                        // Copy loads the chart and, if the copy rights check in SetSelectedChart
                        // passes, swaps it for an unsaved copy owned by the current
                        // representative.
                        SetSelectedChart(int.Parse(Request.QueryString["Copy"]), true);
                    }
                    else
                    {
                        // With neither parameter no tree node is selected yet, so DrawSeries falls
                        // through to the demo drawing.
                        DrawSeries();
                    }
                }
            }
            else
            {
                // When the viewer holds a query, the designer wrapper is hidden and the result
                // viewer shown instead.
                uxDiv_Wrapper.Visible = false;
                uxDiv_Query.Visible = true;
            }

            // The offset is set on every request that passes the permission check, whichever pane
            // is shown.
            uxQueryEngine_Viewer.HeightOffset = 95;
        }


        protected void uxButton_DisableSilverlightCharts_Click(object sender, EventArgs e)
        {
            // A separate representative object is built from the identifier, its Silverlight
            // preference turned off and saved. The page then redirects to its own URL; the true
            // argument ends the current response, so nothing after the redirect runs and the page
            // is rebuilt by a new GET.
            SupportRepresentative currentRepresentative = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            currentRepresentative.UseSilverlightCharts = false;
            SupportRepresentativeService.Save(currentRepresentative);
            Response.Redirect(Request.Url.ToString(), true);
        }

        protected void uxLinkButton_ChartNotFound_Click(object sender, EventArgs e)
        {
            // Undoes what SetSelectedChart does when the chart identifier is not found: the notice
            // is hidden and the wrapper's inline display style cleared so the designer shows
            // again.
            uxDiv_ChartNotFound.Visible = false;
            uxDiv_Wrapper.Style[HtmlTextWriterStyle.Display] = string.Empty;
        }
        
        /// <summary>
        /// Sets the "Create Alert" button URL.
        /// </summary>
        private void SetAlertButton()
        {
            // The button opens the alert designer in a new window with the chart's identifier in
            // the query string. Returning false from the client handler stops the button's own
            // postback. SetSelectedChart calls this only for charts that are not new.
            uxButton_Alert.Visible = true;
            uxButton_Alert.OnClientClick = string.Format("window.open('{0}'); return false;", ResolveUrl(string.Format("~/Desktop/TabbedPages/Alerts/AlertDesigner.aspx?QueryChartId={0}", ((EntityBase)CurrentQueryChart).Identifier)));
        }

        /// <summary>
        /// Populates the chart and gauge type radio controls.
        /// </summary>
        private void PopulateChartAndGaugeTypes()
        {
            // Items are added only to empty lists, so the repeated calls from Page_Load never
            // duplicate entries. Each chart item's value is the numeric value of its series type
            // as a string. DrawGroupSeries and DrawDemoSeries turn it back with Enum.Parse, and
            // the save handler stores it with int.Parse.
            if (uxRadComboBox_ChartTypes.Items.Count == 0)
            {
                uxRadComboBox_ChartTypes.Items.Add(new RadComboBoxItem(ChartSeriesType.Bar.ToString(), ((int)ChartSeriesType.Bar).ToString()));
                uxRadComboBox_ChartTypes.Items.Add(new RadComboBoxItem(ChartSeriesType.Line.ToString(), ((int)ChartSeriesType.Line).ToString()));
                uxRadComboBox_ChartTypes.Items.Add(new RadComboBoxItem(ChartSeriesType.Pie.ToString(), ((int)ChartSeriesType.Pie).ToString()));
                uxRadComboBox_ChartTypes.Items.Add(new RadComboBoxItem(ChartSeriesType.Point.ToString(), ((int)ChartSeriesType.Point).ToString()));
                uxRadComboBox_ChartTypes.Items.Add(new RadComboBoxItem(ChartSeriesType.Area.ToString(), ((int)ChartSeriesType.Area).ToString()));
                uxRadComboBox_ChartTypes.Items.Add(new RadComboBoxItem(ChartSeriesType.Bubble.ToString(), ((int)ChartSeriesType.Bubble).ToString()));
            }

            if (uxRadComboBox_GaugeTypes.Items.Count == 0)
            {
                // Gauge items use each GaugeType member's string form as their value. Every reader
                // converts the selected value back with int.Parse, so those strings must be
                // numeric.
                uxRadComboBox_GaugeTypes.Items.Add(new RadComboBoxItem("Horizontal", GaugeType.Horizontal.ToString()));
                uxRadComboBox_GaugeTypes.Items.Add(new RadComboBoxItem("Vertical", GaugeType.Vertical.ToString()));

                // The Full, Half and Quarter gauges are offered only while Silverlight charts are
                // in use; the two thermometers are always listed.
                if (useSilverlightCharts)
                {
                    uxRadComboBox_GaugeTypes.Items.Add(new RadComboBoxItem("Full", GaugeType.FullColorable.ToString()));
                    uxRadComboBox_GaugeTypes.Items.Add(new RadComboBoxItem("Half", GaugeType.HalfColorable.ToString()));
                    uxRadComboBox_GaugeTypes.Items.Add(new RadComboBoxItem("Quarter", GaugeType.QuarterColorable.ToString()));
                }

                uxRadComboBox_GaugeTypes.Items.Add(new RadComboBoxItem("Horizontal Thermometer", GaugeType.HorizontalThermometer.ToString()));
                uxRadComboBox_GaugeTypes.Items.Add(new RadComboBoxItem("Vertical Thermometer", GaugeType.VerticalThermometer.ToString()));
            }
        }
        #endregion

        #region Event Handlers
       
        /// <summary>
        /// Handles the Click event of the uxButton_Back_Click control.
        /// </summary>
        protected void uxButton_Back_Click(object sender, EventArgs e)
        {
            // Replacing the viewer's query with a new one makes the IsNew test in Page_Load choose
            // the designer again. The redirect reloads the page and ends the current response.
            uxQueryEngine_Viewer.SelectedQuery = new Query();
            Response.Redirect(Request.Url.ToString(), true);
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the uxDropDownList_Availability control.
        /// </summary>
        protected void uxDropDownList_Availability_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The manage link appears only for the team option "1". DrawSeries runs because chart
            // markup added to the container and registered startup scripts exist only for the
            // request that creates them.
            uxLinkButton_ManageAvailability.Visible = (uxDropDownList_Availability.SelectedValue == "1");  // 0: Public|1: Teams
            DrawSeries();
        }

        /// <summary>
        /// Handles the Click event of the uxLinkButton_ManageAvailability control.
        /// </summary>
        protected void uxLinkButton_ManageAvailability_Click(object sender, EventArgs e)
        {
            // The chart area is hidden with an inline display style rather than Visible, so it
            // still renders. The availability panel takes its place until uxButton_Finish_Click
            // clears that style.
            uxDiv_ChartArea.Style[HtmlTextWriterStyle.Display] = "none";
            uxPanel_Availability.Visible = true;
            DrawSeries();
        }

        /// <summary>
        /// Handles the Click event of the uxButton_Finish control.
        /// </summary>
        protected void uxButton_Finish_Click(object sender, EventArgs e)
        {
            // Closes the availability view: the panel is hidden, the chart area's inline display
            // cleared, and the preview redrawn.
            uxPanel_Availability.Visible = false;
            uxDiv_ChartArea.Style[HtmlTextWriterStyle.Display] = string.Empty;
            DrawSeries();
        }

        /// <summary>
        /// Handles the Click event of the uxLinkButton_RemoveRestriction control.
        /// </summary>
        protected void uxLinkButton_RemoveRestriction_Click(object sender, EventArgs e)
        {
            // Each selected grid value has the form "identifier:restrictor type". A row whose type
            // equals a new Group's RestrictorType is treated as a group, and any other row as a
            // representative. For example, 15 followed by a colon and the group type removes Group
            // 15 from the session chart. int.Parse throws if the first part is not numeric.
            string groupType = new Group().RestrictorType;
            foreach (string value in uxGridView_Restrictions.RowSelector.SelectedValues)
            {
                string[] rowValues = value.Split(":".ToCharArray());

                // If the restriction is a group
                if (rowValues[1] == groupType)
                {
                    CurrentQueryChart.GroupsWithAccess.Remove(new Group(int.Parse(rowValues[0])));
                }

                // If the restriction is a user
                else
                {
                    CurrentQueryChart.SupportRepresentativesWithAccess.Remove(new SupportRepresentative(int.Parse(rowValues[0])));
                }
            }

            // Both access load spans are marked dirty even when only one list changed.
            // uxButton_AddRestriction_Click and the save handler mark them the same way after
            // editing these collections.
            CurrentQueryChart.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);
            CurrentQueryChart.LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Dirty);

            // The selector's stored values and the grid's selected rows are cleared because those
            // rows are gone. DataBind then makes the grid's data source raise Selecting, which
            // rebuilds the rows from the session chart.
            uxGridView_Restrictions.RowSelector.SelectedValues.Clear();
            uxGridView_Restrictions.RowSelector.ClearSelectedRows(uxGridView_Restrictions);
            uxGridView_Restrictions.DataBind();
        }

        /// <summary>
        /// Handles the Click event of the uxButton_AddRestriction_Click control.
        /// </summary>
        protected void uxButton_AddRestriction_Click(object sender, EventArgs e)
        {
            // Groups and representatives chosen in the pickers are appended straight to the
            // session chart. They reach storage only when uxButton_Save_Click assigns these
            // collections to the chart it saves.
            foreach (Group group in uxGroupSelect.SelectedGroups)
            {
                CurrentQueryChart.GroupsWithAccess.Add(group);
            }

            CurrentQueryChart.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);

            foreach (SupportRepresentative group in uxRepSelect.SelectedReps)
            {
                CurrentQueryChart.SupportRepresentativesWithAccess.Add(group);
            }

            CurrentQueryChart.LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Dirty);
            // The picker selections are cleared so the next add starts empty. The add panel is
            // then swapped back for the availability panel and the grid rebound from the updated
            // chart.
            uxGroupSelect.SelectedGroups.Clear();
            uxRepSelect.SelectedReps.Clear();

            uxPanel_Availability.Visible = true;
            uxPanel_AddRepsOrGroups.Visible = false;
            uxGridView_Restrictions.DataBind();
        }

        /// <summary>
        /// Handles the Click event of the uxLinkButton_AddRestriction control.
        /// </summary>
        protected void uxLinkButton_AddRestriction_Click(object sender, EventArgs e)
        {
            // Opening the add panel seeds both pickers with the chart's current groups and
            // representatives. Insert(0) reverses their order: groups A, B, C end up preselected
            // as C, B, A.
            uxPanel_AddRepsOrGroups.Visible = true;
            uxPanel_Availability.Visible = false;
            uxGroupSelect.PreSelectedGroups.Clear();

            foreach (Group group in CurrentQueryChart.GroupsWithAccess)
            {
                uxGroupSelect.PreSelectedGroups.Insert(0, group);
            }

            uxRepSelect.PreSelectedReps.Clear();

            foreach (SupportRepresentative supportRep in CurrentQueryChart.SupportRepresentativesWithAccess)
            {
                uxRepSelect.PreSelectedReps.Insert(0, supportRep);
            }
        }

        /// <summary>
        /// Handles the Click event of the uxButton_CancelAdd control.
        /// </summary>
        protected void uxButton_CancelAdd_Click(object sender, EventArgs e)
        {
            // Cancelling discards the picker selections without touching the session chart and
            // swaps the panels back.
            uxGroupSelect.SelectedGroups.Clear();
            uxRepSelect.SelectedReps.Clear();

            uxPanel_AddRepsOrGroups.Visible = false;
            uxPanel_Availability.Visible = true;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the uxRadioButtonList_RepOrGroup control.
        /// </summary>
        protected void uxRadioButtonList_RepOrGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 shows the group picker. Any other index, including -1 for no selection,
            // shows the representative picker, so exactly one of the two is visible.
            uxPanel_Groups.Visible = uxRadioButtonList_RepOrGroup.SelectedIndex == 0;
            uxPanel_Reps.Visible = !uxPanel_Groups.Visible;
        }

        /// <summary>
        /// Selects the specified restrictions.
        /// </summary>
        /// <param name="restrictions">The restrictions.</param>
        /// <param name="sortExpression">The sort expression.</param>
        /// <returns></returns>
        public static List<IAccessRestrictor> Select(List<IAccessRestrictor> restrictions, string sortExpression)
        {
            // Takes a list such as the one uxObjectDataSource_Restrictions_Selecting supplies
            // under the name "restrictions" and sorts it in place with Utilities when a sort
            // expression is given. With a null or empty expression the list comes back unchanged,
            // groups first and then representatives, and it is always the same list instance.
            if (sortExpression != null && sortExpression != string.Empty)
            {
                Utilities<IAccessRestrictor>.Sort(sortExpression, restrictions);
            }

            return restrictions;
        }

        /// <summary>
        /// Handles the Selecting event of the uxObjectDataSource_Restrictions control.
        /// </summary>
        protected void uxObjectDataSource_Restrictions_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Set restrictions
            List<IAccessRestrictor> restrictions = new List<IAccessRestrictor>();

            // The grid's rows are rebuilt from the session chart on every select, groups first and
            // then representatives. They are passed as the "restrictions" parameter, so the grid
            // always shows the unsaved edits.
            foreach (Group group in CurrentQueryChart.GroupsWithAccess)
            {
                restrictions.Add(group);
            }

            foreach (SupportRepresentative supportRep in CurrentQueryChart.SupportRepresentativesWithAccess)
            {
                restrictions.Add(supportRep);
            }

            e.InputParameters.Add("restrictions", restrictions);
        }

        /// <summary>
        /// Handles setting the currently selected chart.
        /// </summary>
        /// <param name="identifier">The selected chart's ID.</param>
        /// <param name="isCopy">Whether or not the selected query is a copy.</param>
        protected void SetSelectedChart(int identifier, bool isCopy)
        {
            #region Create Load Span of Dependancies
            // One load span brings in everything the designer reads: the query with its module,
            // Query field and view name, the group names, the representative display names, and
            // the author, which the permission test below needs.
            QueryChartLoadSpan loadSpan = new QueryChartLoadSpan(true);
            loadSpan.Query.Module.Load = true;
            loadSpan.Query.Load = true;
            loadSpan.Query.Query.Load = true;
            loadSpan.Query.ViewName.Load = true;
            loadSpan.GroupsWithAccess.Name.Load = true;
            loadSpan.SupportRepresentativesWithAccess.DisplayName.Load = true;
            loadSpan.Author.Load = true;
            #endregion
            
            // Load the current chart (check for EntryNotFoundException)
            try
            {
                // A missing chart raises EntryNotFoundException. The handler shows the not-found
                // notice, hides the wrapper through its inline style
                // (uxLinkButton_ChartNotFound_Click undoes this) and returns before the session
                // chart is replaced.
                CurrentQueryChart = QueryChartService.Get(identifier, loadSpan);
            }
            catch (Fenvolia.Exceptions.EntryNotFoundException)
            {
                uxDiv_ChartNotFound.Visible = true;
                uxDiv_Wrapper.Style[HtmlTextWriterStyle.Display] = "none";
                return;
            }

            // Check permissions
            bool hasQueryPermission = QueryService.HasPermission(CurrentQueryChart.Query, CurrentRepProxyService.SupportRepresentative);
            // Edit permission needs a loaded author and permission on the chart's query, plus
            // either authorship or, for a shared chart, the shared-edit role. It matches the
            // existing-chart test in Page_Load and later decides whether Save is shown.
            bool hasEditPermission = !((EntityBase)CurrentQueryChart.Author).IsNew && hasQueryPermission && 
                                     (((EntityBase)CurrentQueryChart.Author) == ((EntityBase)CurrentRepProxyService.SupportRepresentative) ||
                                     ((((EntityBase)CurrentQueryChart.Author) != ((EntityBase)CurrentRepProxyService.SupportRepresentative)) && CurrentQueryChart.IsShared &&
                                     CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Edit_Shared)));

            // There are three outcomes. A copy with query permission and the Charts module role
            // becomes a new unsaved chart. A copy without them gets the copy-denied message. A
            // plain edit without edit permission gets the edit-denied message. Both denials hide
            // the designer and viewer and return before any control is filled.
            if ((isCopy || hasEditPermission))
            {
                if (isCopy && hasQueryPermission && CurrentRepProxyService.IsInRole(ModuleRoleTypes.Charts))
                {
                    // The copy starts unsaved and is owned by the current representative, so
                    // saving creates a new record. Team and access settings carry over only with
                    // the shared-create role; otherwise the copy is private with empty access
                    // lists. The title gets a prefix, so "Open Tickets" becomes "Copy of Open
                    // Tickets".
                    QueryChart chartCopy = new QueryChart();
                    chartCopy.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    chartCopy.ChartType = CurrentQueryChart.ChartType;
                    chartCopy.CountColumn = CurrentQueryChart.CountColumn;
                    chartCopy.DatePart = CurrentQueryChart.DatePart;
                    chartCopy.GaugeColor = CurrentQueryChart.GaugeColor;
                    chartCopy.GaugeColumn = CurrentQueryChart.GaugeColumn;
                    chartCopy.GaugeType = CurrentQueryChart.GaugeType;
                    chartCopy.TeamChart = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Shared) ? CurrentQueryChart.TeamChart : false;
                    chartCopy.GroupsWithAccess = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Shared) ? CurrentQueryChart.GroupsWithAccess : new GroupCollection();
                    chartCopy.SupportRepresentativesWithAccess = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Shared) ? CurrentQueryChart.SupportRepresentativesWithAccess : new SupportRepresentativeCollection();
                    chartCopy.IsChart = CurrentQueryChart.IsChart;
                    chartCopy.IsTotalGauge = CurrentQueryChart.IsTotalGauge;
                    chartCopy.MaxGaugeValue = CurrentQueryChart.MaxGaugeValue;
                    chartCopy.MeFilterColumn = CurrentQueryChart.MeFilterColumn;
                    chartCopy.Module = CurrentQueryChart.Module;
                    chartCopy.OrderByColumn = CurrentQueryChart.OrderByColumn;
                    chartCopy.Query = new Query(CurrentQueryChart.Query.Identifier, CurrentQueryChart.LoadSpan.Query);
                    chartCopy.Title = string.Format("Copy of {0}", CurrentQueryChart.Title);
                    chartCopy.Top = CurrentQueryChart.Top;
                    chartCopy.SortDirection = CurrentQueryChart.SortDirection;
                    // Replacing the session chart here means everything below, and every later
                    // postback, works on the copy.
                    CurrentQueryChart = chartCopy;
                }
                else if (isCopy)
                {
                    uxDiv_Wrapper.Visible = uxDiv_Query.Visible = false;
                    uxDiv_NotificationBar.Visible = true;
                    uxDiv_NotificationBar.InnerText = string.Format("Permission Denied. You do not have access to copy this {0}.", (CurrentQueryChart.IsChart ? "chart" : "gauge"));
                    return;
                }
            }
            else
            {
                uxDiv_Wrapper.Visible = uxDiv_Query.Visible = false;
                uxDiv_NotificationBar.Visible = true;
                uxDiv_NotificationBar.InnerText = string.Format("Permission Denied. You do not have access to edit this {0}.", (CurrentQueryChart.IsChart ? "chart" : "gauge"));
                return;
            }
            #region Populate chart settings and select current zone
            // Index 0 is chart mode and 1 is gauge mode, matching IsChart's test of the value "0".
            uxRadioButtonList_GaugeOrChart.ClearSelection();
            uxRadioButtonList_GaugeOrChart.SelectedIndex = (CurrentQueryChart.IsChart ? 0 : 1);//0: Chart|1: Gauge
            uxTextBox_ChartTitle.Text = CurrentQueryChart.Title;
            uxTextBox_MaxGaugeValue.Text = CurrentQueryChart.MaxGaugeValue.ToString();

            // Set the chart type
            uxRadComboBox_ChartTypes.ClearSelection();
            // The combo values are numeric series type strings, so the stored ChartType integer's
            // string form finds its item. If nothing matches, no chart type is selected.
            RadComboBoxItem chartTypeItem = uxRadComboBox_ChartTypes.Items.FindItemByValue(CurrentQueryChart.ChartType.ToString());
            if (chartTypeItem != null)
            {
                chartTypeItem.Selected = true;
            }

            // Set the gauge type
            try
            {
                // If no gauge item matches, FindItemByValue returns null and the resulting
                // exception is swallowed, leaving the gauge combo's selection as it was.
                CurrentQueryChart.LoadSpan.GaugeType.Load = true;
                uxRadComboBox_GaugeTypes.Items.FindItemByValue(((int)CurrentQueryChart.GaugeType).ToString()).Selected = true;
            }
            catch { }

            // Set the sort direction
            ListItem sortDItem = uxDropDownList_SortDirection.Items.FindByValue(((int)CurrentQueryChart.SortDirection).ToString());
            // The sort direction is looked up by its integer value; an unknown value leaves the
            // current selection in place.
            if (sortDItem != null)
            {
                uxDropDownList_SortDirection.ClearSelection();
                sortDItem.Selected = true;
            }

            // Set the current query and call the selected changed event to populate the charts
            uxQueryPicker_Manager.SetSelectedQuery(CurrentQueryChart.Query.Identifier.ToString());
            // HandleGaugeOrChartChange reads IsChart, so it runs after the mode radio was set
            // above and brings the panels and step labels in line with the loaded chart.
            HandleGaugeOrChartChange();
            // The selection is cleared so that only the stored chart's node ends up selected. The
            // lookup key repeats the tree's "alias:sort expression:filter type" format: the stored
            // count and order-by columns, then -1 when there is no date part or the Date filter
            // type's number when there is one. A total gauge with empty columns and no date part
            // gives "::-1", the Total node's value.
            uxRadTreeView_ChartConfig.ClearSelectedNodes();

            // Find the chart config node that matches the chart we are editing.
            RadTreeNode groupByNode = uxRadTreeView_ChartConfig.FindNodeByValue(string.Format("{0}:{1}:{2}",
                                      CurrentQueryChart.CountColumn, CurrentQueryChart.OrderByColumn, (CurrentQueryChart.DatePart == DatePart.Null ? -1 : (int)QueryFilter.FilterTypes.Date)));

            // Select the group by node
            if (groupByNode != null)
            {
                groupByNode.Selected = true;
                groupByNode.Expanded = true;

                // Perform a daily chart
                if (CurrentQueryChart.DatePart != DatePart.Null)
                {
                    // For a dated chart the Day, Month and Year children are rebuilt as
                    // uxRadTreeView_ChartConfig_NodeClick builds them. The child whose value
                    // equals the stored date part's integer is then selected, so DrawSeries reads
                    // the date part from that child.
                    groupByNode.Nodes.Clear();
                    groupByNode.Nodes.Add(new RadTreeNode("Day", DatePart.Day.ToString()));
                    groupByNode.Nodes[groupByNode.Nodes.Count - 1].Category = "DatePart";
                    groupByNode.Nodes[groupByNode.Nodes.Count - 1].AllowEdit = false;
                    groupByNode.Nodes.Add(new RadTreeNode("Month", DatePart.Month.ToString()));
                    groupByNode.Nodes[groupByNode.Nodes.Count - 1].Category = "DatePart";
                    groupByNode.Nodes[groupByNode.Nodes.Count - 1].AllowEdit = false;
                    groupByNode.Nodes.Add(new RadTreeNode("Year", DatePart.Year.ToString()));
                    groupByNode.Nodes[groupByNode.Nodes.Count - 1].Category = "DatePart";
                    groupByNode.Nodes[groupByNode.Nodes.Count - 1].AllowEdit = false;
                    uxRadTreeView_ChartConfig.CollapseAllNodes();
                    groupByNode.ExpandParentNodes();
                    groupByNode.Expanded = true;
                    groupByNode.Nodes.FindNodeByValue(((int)CurrentQueryChart.DatePart).ToString()).Selected = true;
                }
            }

            // Set the top value
            if (CurrentQueryChart.Top == 0)
            {
                // Top 0 means no limit: radio value "1" is chosen and the box hidden and emptied.
                // Any other value chooses "0" and shows the number, so Top 10 puts "10" in the
                // box.
                uxRadioButtonList_Top.ClearSelection();
                uxRadioButtonList_Top.Items.FindByValue("1").Selected = true;
                uxTextBox_Top.Visible = uxLabel_TopTextbox.Visible = false;
                uxTextBox_Top.Text = string.Empty;
            }
            else
            {
                uxRadioButtonList_Top.ClearSelection();
                uxRadioButtonList_Top.Items.FindByValue("0").Selected = true;
                uxTextBox_Top.Visible = uxLabel_TopTextbox.Visible = true;
                uxTextBox_Top.Text = CurrentQueryChart.Top.ToString();
            }

            // Set the take value
            if (CurrentQueryChart.Take == 0)
            {
                // Take uses the same mapping as Top. The two radio handlers below keep at most one
                // of the two limits active.
                uxRadioButtonList_Take.ClearSelection();
                uxRadioButtonList_Take.Items.FindByValue("1").Selected = true;
                uxTextBox_Take.Visible = uxLabel_TakeTextbox.Visible = false;
                uxTextBox_Take.Text = string.Empty;
            }
            else
            {
                uxRadioButtonList_Take.ClearSelection();
                uxRadioButtonList_Take.Items.FindByValue("0").Selected = true;
                uxTextBox_Take.Visible = uxLabel_TakeTextbox.Visible = true;
                uxTextBox_Take.Text = CurrentQueryChart.Take.ToString();
            }

            // Get and create the node that matches the column to chart
            DataSet ds;
            EnumerableRowCollection<RadTreeNode> enumRadTreeNodes;
            RadTreeNode customNode;

            // Perform a gauge
            if (!CurrentQueryChart.IsChart)
            {
                // Use String.Empty as a default (can't be null)
                string categoryString = string.Empty;

                // For a gauge, the distinct values of the count column are fetched, grouped by the
                // stored date part when there is one. They are tagged GaugeNode or GaugeDateNode
                // so later handlers know whether the column node sits one or two levels above
                // them.
                if (CurrentQueryChart.DatePart == DatePart.Null)
                {
                    ds = QueryResultsService.GetGaugeRows(CurrentQueryChart.Query, CurrentQueryChart.CountColumn, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                    categoryString = "GaugeNode";
                }
                else
                {
                    ds = QueryResultsService.GetGaugeRows(CurrentQueryChart.Query, CurrentQueryChart.CountColumn, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), CurrentQueryChart.DatePart);
                    categoryString = "GaugeDateNode";
                }

                // Add the nodes
                if (DataAccessHelper.DataSetContainsRows(ds))
                {
                    // Each row's GAUGE_VALUE becomes a fixed child under the tree's current
                    // selection, followed by an editable "Add unlisted ..." node. That node's
                    // category is CustomDate when the selection is a date-part node. When no rows
                    // come back, no children are added, not even the custom node.
                    enumRadTreeNodes =
                      from row in ds.Tables[0].AsEnumerable()
                      select new RadTreeNode()
                      {
                          Text = row.Field<string>("GAUGE_VALUE"),
                          Value = row.Field<string>("GAUGE_VALUE"),
                          Category = categoryString,
                          AllowEdit = false
                      };

                    uxRadTreeView_ChartConfig.SelectedNode.Nodes.AddRange(enumRadTreeNodes.Cast<RadTreeNode>());

                    customNode = new RadTreeNode(string.Format("Add unlisted {0}", uxRadTreeView_ChartConfig.SelectedNode.Text), "Custom");
                    customNode.Category = (uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart" ? "CustomDate" : "Custom");
                    customNode.AllowEdit = true;
                    uxRadTreeView_ChartConfig.SelectedNode.Nodes.Add(customNode);
                    uxRadTreeView_ChartConfig.CollapseAllNodes();
                    uxRadTreeView_ChartConfig.SelectedNode.ExpandParentNodes();
                    uxRadTreeView_ChartConfig.SelectedNode.Expanded = true;
                }

                #region Gauge Configuration
                // If this is a gauge, select the node config
                RadTreeNode gaugeColumnNode = uxRadTreeView_ChartConfig.FindNodeByValue(CurrentQueryChart.GaugeColumn);

                // The stored gauge column is matched against the children just added. When it is
                // not among them and ColumnExists is true, the custom node shows it instead: it is
                // renamed "value (Custom)" as uxRadTreeView_ChartConfig_NodeEdit would do, and its
                // value becomes the stored text.
                if (gaugeColumnNode != null)
                {
                    gaugeColumnNode.Selected = true;
                }
                else if (CurrentQueryChart.ColumnExists)
                {
                    // They must have used a custom node
                    RadTreeNode custom = uxRadTreeView_ChartConfig.FindNodeByValue("Custom");
                    if (custom != null)
                    {
                        custom.Text = string.Format("{0} (Custom)", CurrentQueryChart.GaugeColumn);
                        custom.Value = CurrentQueryChart.GaugeColumn;
                        custom.Selected = true;
                    }
                }

                // Set the face color
                if (CurrentQueryChart.GaugeType == GaugeType.FullColorable || CurrentQueryChart.GaugeType == GaugeType.HalfColorable || CurrentQueryChart.GaugeType == GaugeType.QuarterColorable || CurrentQueryChart.GaugeType == GaugeType.HorizontalThermometer || CurrentQueryChart.GaugeType == GaugeType.VerticalThermometer)
                {
                    // Only colorable and thermometer gauges keep a face color. If the stored value
                    // cannot be parsed, the picker falls back to DodgerBlue and the text box to
                    // "#1e90ff", the same color in hex. An empty stored color selects option 0,
                    // the rainbow color in DrawGaugeSeries; any other value selects option 1 and
                    // shows the picker.
                    uxRadColorPicker_FaceColor.SelectedColor = ParseColor(CurrentQueryChart.GaugeColor, Color.DodgerBlue);
                    uxTextBox_FaceColor.Text = ParseColorHex(CurrentQueryChart.GaugeColor, "#1e90ff");
                    uxRadioButtonList_FaceColor.ClearSelection();
                    uxRadioButtonList_FaceColor.SelectedIndex = (string.IsNullOrEmpty(CurrentQueryChart.GaugeColor) ? 0 : 1);
                    uxRadColorPicker_FaceColor.Visible = uxTextBox_FaceColor.Visible = (int.Parse(uxRadioButtonList_FaceColor.SelectedValue) == 1);
                }
                #endregion
            }

            // Set the availability
            if ((((EntityBase)CurrentQueryChart.Author).Identifier != ((EntityBase)CurrentRepProxyService.SupportRepresentative).Identifier || ((EntityBase)CurrentQueryChart.Author).IsNew))
            {
                // When the author is not the current representative, or was not loaded, the first
                // availability option is removed. Together with the Page_Load removal of the
                // second option for users without the shared-create role, the list can end up
                // empty, and then the availability block is hidden.
                uxDropDownList_Availability.Items.RemoveAt(0);
            }

            if (uxDropDownList_Availability.Items.Count > 1)
            {
                uxDropDownList_Availability.ClearSelection();
                // With two options left, option 0 is chosen only for a chart that is not a team
                // chart and is not restricted to any group or representative. Any restriction
                // selects option 1 and shows the manage link.
                uxDropDownList_Availability.SelectedIndex = (!CurrentQueryChart.TeamChart && CurrentQueryChart.SupportRepresentativesWithAccess.Count <= 0 && CurrentQueryChart.GroupsWithAccess.Count <= 0 ? 0 : 1);
                uxLinkButton_ManageAvailability.Visible = (uxDropDownList_Availability.SelectedValue == "1");  // 0: Public|1: Teams
            }
            else if (uxDropDownList_Availability.Items.Count == 0)
            {
                uxPlaceHolder_AvailabilityOptions.Visible = false;
            }
            #endregion

            DrawSeries();

            // The hidden field keeps the query identifier for
            // uxHiddenField_ChartColumn_ValueChanged, which uses it to reload the query from
            // cache.
            uxHiddenField_QueryId.Value = CurrentQueryChart.Query.Identifier.ToString();
            // For a new chart, including a fresh copy, Save shows whenever the user has the Charts
            // module role. Otherwise it follows the edit permission, so a copy can be saved even
            // when hasEditPermission is false.
            uxButton_Save.Visible = ((EntityBase)CurrentQueryChart).IsNew && CurrentRepProxyService.IsInRole(ModuleRoleTypes.Charts) ? true : hasEditPermission;
            
            if (!((EntityBase)CurrentQueryChart).IsNew)
            {
                SetAlertButton();
            }
            else
            {
                uxButton_Alert.Visible = false;
            }
        }

        /// <summary>
        /// Handles the NodeEdit event of the uxRadTreeView_ChartConfig control.
        /// </summary>
        protected void uxRadTreeView_ChartConfig_NodeEdit(object sender, RadTreeNodeEditEventArgs e)
        {
            // Only custom nodes allow editing. The typed text becomes the node's value and, with a
            // suffix, its label: typing "Urgent" gives the value "Urgent" and the text "Urgent
            // (Custom)". DrawSeries then counts that value for the gauge.
            RadTreeNode currentNode = e.Node;
            string value = e.Text;
            currentNode.Text = string.Format("{0} (Custom)", value);
            currentNode.Value = value;
            DrawSeries();
        }

        /// <summary>
        /// Handles the ValueChanged event of the uxHiddenField_ChartColumn control.
        /// </summary>
        protected void uxHiddenField_ChartColumn_ValueChanged(object sender, EventArgs e)
        {
            // The query comes from a cache, keyed by the identifier kept in uxHiddenField_QueryId,
            // and becomes the viewer's query. The viewer also gets the filter column, the filter
            // value and the date part set below.
            Query query = Utilities.GetQueryFromCache(int.Parse(uxHiddenField_QueryId.Value), new QueryLoadSpan(true));
            uxQueryEngine_Viewer.SelectedQuery = query;
            string[] nodeValues = null;

            // Date-part, gauge-value and custom nodes take their column from the parent node, a
            // gauge value under a date part takes it from its grandparent, and column nodes use
            // their own value. The first part of the split value is the column alias.
            if (uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart" || uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "Custom")
            {
                nodeValues = uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else if (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeDateNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "Custom")
            {
                nodeValues = uxRadTreeView_ChartConfig.SelectedNode.ParentNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else
            {
                nodeValues = uxRadTreeView_ChartConfig.SelectedNode.Value.Split(":".ToCharArray());
            }

            uxQueryEngine_Viewer.ChartFilterColumn = nodeValues[0];
            uxQueryEngine_Viewer.ChartFilter = uxHiddenField_ChartColumn.Value;
            // The date part is the date-part node's own value, or the parent's value for a value
            // or custom node under a date part, and Null otherwise. A value under a plain column
            // therefore filters without date grouping.
            uxQueryEngine_Viewer.DatePart = (DatePart)(uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart" ? int.Parse(uxRadTreeView_ChartConfig.SelectedValue) : (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeDateNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "CustomDate" ? int.Parse(uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Value) : DatePart.Null));

            // The redirect ends this response. On the next request Page_Load sees that the viewer
            // holds a query and shows the viewer instead of the designer.
            Response.Redirect(Request.Url.ToString(), true);
        }

        /// <summary>
        /// Redraws the series when the chart type changes.
        /// </summary>
        protected void uxRadComboBox_ChartTypes_SelectedIndexChanged(object o, RadComboBoxSelectedIndexChangedEventArgs e)
        {
            DrawSeries();
        }

        protected void uxRadComboBox_GaugeTypes_SelectedIndexChanged(object o, RadComboBoxSelectedIndexChangedEventArgs e)
        {
            // The face color block shows only in gauge mode and only for colorable and thermometer
            // types, the same rule HandleGaugeOrChartChange applies. The picker and text box show
            // only when face color option 1 is chosen.
            uxPlaceHolder_FaceColor.Visible = (!IsChart && (int.Parse(uxRadComboBox_GaugeTypes.SelectedValue) == GaugeType.FullColorable || int.Parse(uxRadComboBox_GaugeTypes.SelectedValue) == GaugeType.HalfColorable || int.Parse(uxRadComboBox_GaugeTypes.SelectedValue) == GaugeType.QuarterColorable || int.Parse(uxRadComboBox_GaugeTypes.SelectedValue) == GaugeType.HorizontalThermometer || int.Parse(uxRadComboBox_GaugeTypes.SelectedValue) == GaugeType.VerticalThermometer));
            uxRadColorPicker_FaceColor.Visible = uxTextBox_FaceColor.Visible = (int.Parse(uxRadioButtonList_FaceColor.SelectedValue) == 1);
            DrawSeries();
        }

        /// <summary>
        /// Draws the chart in the right pane.
        /// </summary>
        private void DrawSeries()
        {
            // Demo data is drawn whenever the selection cannot yet produce a real series: no query
            // chosen, no node selected, a date column without a chosen date part, or, in gauge
            // mode, a column or date part without a chosen value. The query is loaded only after
            // these checks pass.
            if (uxQueryPicker_Manager.SelectedQuery == string.Empty || (uxRadTreeView_ChartConfig.SelectedNode == null) || (uxRadTreeView_ChartConfig.SelectedNode.Category == "DateColumn") || (!IsChart && (uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart" || uxRadTreeView_ChartConfig.SelectedNode.Category == "Column")))
            {
                DrawDemoSeries();
                return;
            }

            // The query is loaded with its view name, query and module. The module string becomes
            // the series name and appears in the Top and Take labels.
            QueryLoadSpan loadSpan = new QueryLoadSpan();
            loadSpan.ViewName.Load = true;
            loadSpan.Query.Load = true;
            loadSpan.Module.Load = true;
            Query query = QueryService.Get(int.Parse(uxQueryPicker_Manager.SelectedQuery), loadSpan);

            string[] nodeValues = null;
            int top = 0;
            int take = 0;
            DatePart datePart = DatePart.Null;
            DataSet result = null;

            // set the nodeValues
            if (uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart")
            {
                // The chosen node sets both the column pair and the date part. Picking Month under
                // a date column valued "OpenDate:OpenDate:" plus the Date filter number takes
                // datePart from the Month node's value and {"OpenDate", "OpenDate", number} from
                // the parent.
                datePart = (DatePart)int.Parse(uxRadTreeView_ChartConfig.SelectedValue);
                nodeValues = uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else if (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "Custom")
            {
                nodeValues = uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else if (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeDateNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "CustomDate")
            {
                datePart = (DatePart)int.Parse(uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Value);
                nodeValues = uxRadTreeView_ChartConfig.SelectedNode.ParentNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else
            {
                nodeValues = uxRadTreeView_ChartConfig.SelectedNode.Value.Split(":".ToCharArray());
            }

            // Top and Take are read straight from their text boxes, and a blank box means 0. The
            // radio handlers empty a box when its option is turned off, so a hidden box reads as
            // 0. int.Parse throws on non-numeric text.
            if (uxTextBox_Top.Text != string.Empty)
            {
                top = int.Parse(uxTextBox_Top.Text);
            }
            if (uxTextBox_Take.Text != string.Empty)
            {
                take = int.Parse(uxTextBox_Take.Text);
            }

            // Draw the chart
            ChartSortDirection sortDirection = (ChartSortDirection)int.Parse(uxDropDownList_SortDirection.SelectedValue);
            
            // Only charts fetch grouped counts here, with or without date grouping. For gauges the
            // result stays null, and DrawGroupSeries runs its own single-count query instead.
            if (IsChart)
            {
                if (datePart == DatePart.Null)
                    result = QueryResultsService.GetGroupCounts(query, nodeValues[0], nodeValues[1], top, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), sortDirection, take);
                else
                    result = QueryResultsService.GetGroupCounts(query, nodeValues[0], nodeValues[1], datePart, top, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), sortDirection, take);
            }

            // The first part of the column pair, the alias, is passed as the column name;
            // DrawGroupSeries uses it for the gauge count.
            DrawGroupSeries(result, query.Module, nodeValues[0], query);
        }

        /// <summary>
        /// Draws the chart or gauge series for the selected configuration.
        /// </summary>
        private void DrawGroupSeries(DataSet ds, string seriesName, string columnName, Query query)
        {
            // Enum.Parse accepts the numeric strings the chart combo stores. The gauge type is
            // parsed even in chart mode, so the gauge combo must hold a numeric selection.
            ChartSeriesType seriesType = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), uxRadComboBox_ChartTypes.SelectedValue);
            GaugeType gaugeType = (GaugeType)int.Parse(uxRadComboBox_GaugeTypes.SelectedValue);

            // In chart mode with a labelled node the chart is drawn and the Top and Take labels
            // name the node and module: node "Status" and module "Incidents" give "Only Include
            // the Top Status Values Based Upon Total Incidents:". Everything after this return
            // handles gauges.
            if (IsChart && uxRadTreeView_ChartConfig.SelectedNode != null && !string.IsNullOrEmpty(uxRadTreeView_ChartConfig.SelectedNode.Text))
            {
                DrawChartSeries(ds, seriesName, columnName, seriesType);
                uxLabel_Top.Text = string.Format("Only Include the Top {0} Values Based Upon Total {1}:", uxRadTreeView_ChartConfig.SelectedNode.Text, query.Module);
                uxLabel_Take.Text = string.Format("Only Include the First {0} Values Based Upon Total {1}:", uxRadTreeView_ChartConfig.SelectedNode.Text, query.Module);
                return;
            }

            DatePart selectedNodeDatePart = DatePart.Null;

            if (uxRadTreeView_ChartConfig.SelectedNode != null)
            {
                // A gauge value or custom node under a date part takes its date part from the
                // parent node's integer value. Every other node leaves it Null.
                if (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeDateNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "CustomDate")
                {
                    selectedNodeDatePart = (DatePart)int.Parse(uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Value);
                }
            }

            DataSet result = null;

            // Without a date part, the selected value is sent with its single quotes doubled, so
            // "O'Brien" becomes "O''Brien". IsTotalGauge is passed along with it.
            if (selectedNodeDatePart == DatePart.Null)
            {
                result = QueryResultsService.GetGaugeCount(query, columnName, uxRadTreeView_ChartConfig.SelectedValue.Replace("'", "''"), new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), IsTotalGauge);
            }
            else if (!uxRadTreeView_ChartConfig.SelectedNode.Text.ToLower().StartsWith("add unlisted"))
            {
                // With a date part, a custom node still labelled "Add unlisted ..." skips the
                // query, checked case-insensitively, so the result stays null and the demo gauge
                // is drawn. An edited custom node or a listed value is counted for that date part.
                result = QueryResultsService.GetGaugeCount(query, columnName, uxRadTreeView_ChartConfig.SelectedValue, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), selectedNodeDatePart, IsTotalGauge);
            }

            //Get and display the correct count based on the selected query config
            if (DataAccessHelper.DataSetContainsRows(result))
            {
                // When a count row comes back, the real gauge is drawn against MaxGaugeValue. No
                // rows, or a null result, fall back to the demo data.
                DrawGaugeSeries(result, seriesName, gaugeType, MaxGaugeValue, false);
            }
            else
            {
                DrawDemoSeries();
            }
        }

        /// <summary>
        /// Draws the actual chart series.
        /// </summary>
        /// <param name="ds">The dataset to populate the chart series with.</param>
        /// <param name="seriesName">Name of the series.</param>
        /// <param name="columnName">Name of the column used to group the chart.</param>
        /// <param name="seriesType">Type of the series.</param>
        private void DrawChartSeries(DataSet ds, string seriesName, string columnName, ChartSeriesType seriesType)
        {
            // sb receives the host div markup and sb2 the Visifire chart XML. chartType and spec
            // start as column rendering, which Bar and any unlisted type keep, since the switch
            // has no case for them.
            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            string chartType = "Column";
            SeriesChartType spec = SeriesChartType.Column;

            // Set the chart type variables
            switch (seriesType)
            {
                case ChartSeriesType.Line:
                    chartType = "Line";
                    spec = SeriesChartType.Line;
                    break;

                case ChartSeriesType.Pie:
                    chartType = "Pie";
                    spec = SeriesChartType.Pie;
                    break;

                case ChartSeriesType.Area:
                    chartType = "Area";
                    spec = SeriesChartType.Area;
                    break;

                case ChartSeriesType.Point:
                    chartType = "Point";
                    spec = SeriesChartType.Point;
                    break;

                case ChartSeriesType.Bubble:
                    chartType = "Bubble";
                    spec = SeriesChartType.Bubble;
                    break;
            }

            // Silverlight Word Cloud
            if (seriesType == WordCloudSeriesType)
            {
                // The word cloud test comes before the Silverlight setting, so this type always
                // renders as a Silverlight control, even when useSilverlightCharts is false. The
                // container is cleared first because it still holds whatever the last drawing
                // placed there.
                VisifireChartContainer.Controls.Clear();

                Silverlight silverlightControl = new Silverlight();
                silverlightControl.Source = "TagCloud/MorgansCloud.xap";
                silverlightControl.Windowless = true;
                silverlightControl.MinimumVersion = "3.0.40624.0";
                silverlightControl.Width = Unit.Pixel(335);
                silverlightControl.Height = Unit.Pixel(250);
                silverlightControl.OnPluginLoaded = "onVisifireLoad";

                // DrawDemoSeries calls this method with the series name "Series" and an empty
                // column, and this test treats that pair as demo mode. The control then receives
                // only IsDemo=True.
                if (seriesName == "Series" && string.IsNullOrEmpty(columnName))
                {
                    silverlightControl.InitParameters = "IsDemo=True";
                }
                else
                {
                    // Set the config values
                    string[] nodeValues = null;
                    int top;
                    int take;
                    DatePart datePart;

                    // Set the nodeValues
                    if (uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart" || uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "Custom")
                    {
                        // The column pair follows the same parent and grandparent rule as
                        // DrawSeries. Top and Take are read only when their "0" option is chosen,
                        // so a box left filled while its option is off counts as 0.
                        nodeValues = uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Value.Split(":".ToCharArray());
                    }
                    else if (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeDateNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "CustomDate")
                    {
                        nodeValues = uxRadTreeView_ChartConfig.SelectedNode.ParentNode.ParentNode.Value.Split(":".ToCharArray());
                    }
                    else
                    {
                        nodeValues = uxRadTreeView_ChartConfig.SelectedNode.Value.Split(":".ToCharArray());
                    }

                    // top
                    if (uxRadioButtonList_Top.SelectedValue == "0" && uxTextBox_Top.Text != string.Empty)
                    {
                        top = int.Parse(uxTextBox_Top.Text);
                    }
                    else
                    {
                        top = 0;
                    }

                    // take
                    if (uxRadioButtonList_Take.SelectedValue == "0" && uxTextBox_Take.Text != string.Empty)
                    {
                        take = int.Parse(uxTextBox_Take.Text);
                    }
                    else
                    {
                        take = 0;
                    }

                    // datepart
                    datePart = DatePart.Null;
                    if (uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart")
                    {
                        datePart = (DatePart)int.Parse(uxRadTreeView_ChartConfig.SelectedValue);
                    }
                    else if (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeDateNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "CustomDate")
                    {
                        datePart = (DatePart)int.Parse(uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Value);
                    }
                    else
                    {
                        datePart = DatePart.Null;
                    }
                    // The init parameters are a comma-separated key=value list, so commas in the
                    // title are replaced with ":|:", and "Open, Closed" becomes "Open:|: Closed".
                    // The query, columns, date part integer, limits, representative, series type
                    // and sort direction repeat what DrawSeries used. IsDesigner=True is always
                    // appended.
                    silverlightControl.InitParameters = string.Format("QueryIdentifier={0},CountColumn={1},OrderByColumn={2},ChartDate={3},Top={4},RepIdentifier={5},ChartSeriesType={6},ChartName={7},Height={8},Width={9},SortDirection={10},Take={11},IsDesigner=True", int.Parse(uxQueryPicker_Manager.SelectedQuery), nodeValues[0], nodeValues[1], (int)datePart, top, CurrentRepProxyService.SupportRepresentative.Identifier, int.Parse(uxRadComboBox_ChartTypes.SelectedValue), uxTextBox_ChartTitle.Text.Replace(",", ":|:"), 250, 350, int.Parse(uxDropDownList_SortDirection.SelectedValue), take);
                    // Only a non-demo control gets the template that is shown when the plugin is
                    // not installed.
                    silverlightControl.PluginNotInstalledTemplate = new SilverlightNotInstalledTemplate();
                }

                VisifireChartContainer.Controls.Add(silverlightControl);
                // The control's client ID is published as the global script variable
                // silverlightClientID. The onVisifireLoad function named above was set as the
                // plugin-loaded callback.
                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "silverlightClientID", string.Format("var silverlightClientID = '{0}';", silverlightControl.ClientID), true);
            }

            // Render with Microsoft Silverlight
            else if (useSilverlightCharts)
            {
                // The Visifire path hides the ASP.NET chart. sb2 holds the chart XML wrapped in
                // single quotes, so it drops into the startup script as a JavaScript string
                // literal for setDataXml. For that reason the title is HTML-encoded and then
                // JavaScript-encoded.
                VisifireChartContainer.Visible = true;
                uxChart.Visible = false;

                sb.Append("<div id=\"VisifireChart\" style=\"text-align:center;\">");
                sb2.Append("' <vc:Chart xmlns:vc=\"clr-namespace:Visifire.Charts;assembly=SLVisifire.Charts\" Watermark=\"False\" ");
                sb2.Append(" Width=\"333.33\" Height=\"190\" BorderThickness=\"1\" View3D=\"True\" Theme=\"Theme1\" Bevel=\"True\" LightingEnabled=\"False\" ShadowEnabled=\"True\">");
                sb2.AppendFormat("<vc:Chart.Titles><vc:Title Text=\"{0}\"/></vc:Chart.Titles>", HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(uxTextBox_ChartTitle.Text)));

                // If its empty set the axisYMaximum
                if (DataAccessHelper.DataSetContainsRows(ds) && ds.Tables[0].Rows.Count == 1 && (spec != SeriesChartType.Pie))
                {
                    // With exactly one row and a non-pie type, that row's label becomes the X axis
                    // title and the axis labels are switched off. With no rows the axis is titled
                    // "Empty". Pie charts get neither axis setting.
                    sb2.AppendFormat("<vc:Chart.AxesX><vc:Axis Title=\"{0}\"><vc:Axis.AxisLabels><vc:AxisLabels Enabled=\"false\" /></vc:Axis.AxisLabels></vc:Axis></vc:Chart.AxesX>", HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["COUNT_DISPLAY"].ToString().Replace("'", "\\'")));
                }
                else if (!DataAccessHelper.DataSetContainsRows(ds) && (spec != SeriesChartType.Pie))
                {
                    sb2.Append("<vc:Chart.AxesX><vc:Axis Title=\"Empty\"><vc:Axis.AxisLabels><vc:AxisLabels Enabled=\"false\" /></vc:Axis.AxisLabels></vc:Axis></vc:Chart.AxesX>");
                }

                // Only line charts get diamond markers; every other type has markers turned off.
                string markerSettings = (chartType == "Line" ? "MarkerEnabled=\"True\" MarkerType=\"Diamond\"" : "MarkerEnabled=\"False\"");
                sb2.AppendFormat("<vc:Chart.Series><vc:DataSeries {0} Name=\"{1}\" RenderAs=\"{2}\" AxisYType=\"Primary\">", markerSettings, seriesName, chartType);
                sb2.Append("<vc:DataSeries.DataPoints>");
                
                if (DataAccessHelper.DataSetContainsRows(ds))
                {
                    // Rows whose label contains HTML, as judged by HtmlUtility.TextHasHtml, are
                    // skipped. Other labels have their single quotes backslash-escaped for the
                    // surrounding JavaScript string, are HTML-encoded for the XML attribute, and
                    // are cut by SubstringHelper to 20 characters plus "...", so a 25-character
                    // label keeps its first 20.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (!HtmlUtility.TextHasHtml(ds.Tables[0].Rows[i]["COUNT_DISPLAY"].ToString(), Server))
                        {
                            string axisXLabel = HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["COUNT_DISPLAY"].ToString().Replace("'", "\\'"));
                            sb2.AppendFormat("<vc:DataPoint AxisXLabel=\"{0}\" YValue=\"{1}\"/>", SubstringHelper(axisXLabel, 0, 20, "..."), ds.Tables[0].Rows[i]["COUNT"].ToString());
                        }
                    }
                }
                else
                {
                    // An empty result is drawn as a single point labelled "Empty" with the value
                    // 0.
                    sb2.AppendFormat("<vc:DataPoint AxisXLabel=\"{0}\" YValue=\"{1}\"/>", "Empty", 0);

                }

                sb2.Append("</vc:DataSeries.DataPoints></vc:DataSeries></vc:Chart.Series></vc:Chart>' ");
                sb.Append("</div>");

                // Render Silverlight charts
                ScriptManager.RegisterStartupScript(Page, GetType(), string.Format("onload_{0}", Guid.NewGuid().ToString()), string.Format("var vChart = new Visifire(\"Visifire/SL.Visifire.Charts.xap\",333.33,190); vChart.setWindowlessState(true); vChart.setDataXml({0}); vChart.render(\"VisifireChart\");", sb2.ToString()), true);
                // The startup script above uses a key containing a new GUID, so every registration
                // is distinct and none is dropped as a duplicate. The script creates the Visifire
                // object at 333.33 by 190 and renders it into the "VisifireChart" element added
                // here.
                HtmlGenericControl chartHTMLTag = new HtmlGenericControl("div");
                chartHTMLTag.ID = "VisifireChart";
                chartHTMLTag.InnerHtml = sb.ToString();
                VisifireChartContainer.Controls.Clear();
                VisifireChartContainer.Controls.Add(chartHTMLTag);
            }

            // Render with normal ASP.NET charts
            else
            {
                VisifireChartContainer.Visible = false;
                uxChart.Visible = true;
                // Without Silverlight the ASP.NET chart is bound directly, and a missing or empty
                // result becomes an empty table. No color calculator is passed, so the series
                // keeps its default color.
                SetAspNetChartSeries(null, DataAccessHelper.DataSetContainsRows(ds) ? ds.Tables[0] : new DataTable(), spec, true, 0);
            }
        }

        /// <summary>
        /// Sets the ASP.NET chart's series.
        /// </summary>
        /// <param name="colorCalculator">The color calculator used to color the series.</param>
        /// <param name="tempTable">The temporary data table containing chart data.</param>
        /// <param name="seriesChartType">Type of the series chart.</param>
        /// <param name="isChart">Whether or not the chart type isChart.</param>
        /// <param name="maxGaugeValue">The maximum gauge value.</param>
        private void SetAspNetChartSeries(ColorCalculator colorCalculator, DataTable tempTable, SeriesChartType seriesChartType, bool isChart, int maxGaugeValue)
        {
            // Sets a default size of 333 by 185 pixels; DrawGaugeSeries resizes the chart after
            // this call.
            uxChart.Width = Unit.Pixel(333);
            uxChart.Height = Unit.Pixel(185);

            // Series
            Series series1 = new Series("Series");
            series1.ChartType = seriesChartType;
            series1.BorderWidth = 3;
            series1.ShadowOffset = 2;
            // X binds to COUNT_DISPLAY and Y to COUNT. Every caller's table uses these column
            // names: the query results, the demo data and the one-row gauge table.
            series1.XValueMember = "COUNT_DISPLAY";
            series1.YValueMembers = "COUNT";
            // A calculator is passed only for gauges. Its final color, set from the fill
            // percentage, tints the bar; the color is rebuilt from R, G and B, which leaves out
            // the alpha value.
            if (colorCalculator != null)
            {
                series1.Color = Color.FromArgb(colorCalculator.finalColor.R, colorCalculator.finalColor.G, colorCalculator.finalColor.B);
            }

            // Clearing first leaves "Series" as the only series when the chart is drawn more than
            // once. The #VALX and #VALY tooltip keywords show each point's label and value, and
            // DrawingStyle is set as a custom attribute.
            uxChart.Series.Clear();
            uxChart.Series.Add(series1);
            uxChart.Series["Series"].ToolTip = "#VALX, #VALY";
            uxChart.Series["Series"]["DrawingStyle"] = "Emboss";

            // make sure to set the max value when its a gauge
            if (!isChart)
            {
                // Gauges fix the Y axis maximum of the "uxChartArea" chart area to the gauge
                // maximum, so the single bar's length shows the count against that scale.
                uxChart.ChartAreas["uxChartArea"].AxisY.Maximum = maxGaugeValue;
            }

            // Set the title
            SetAspNetChartTitle(uxTextBox_ChartTitle.Text);

            // Bind the chart
            uxChart.DataSource = tempTable.Rows;
            // Binding to the row collection makes each DataRow one point, through the member names
            // set above.
            uxChart.DataBind();
        }

        /// <summary>
        /// Uxes the chart_ customize map areas.
        /// </summary>
        protected void uxChart_CustomizeMapAreas(object sender, CustomizeMapAreasEventArgs e)
        {
            foreach (MapArea mapArea in e.MapAreaItems)
            {
                // Each image-map area gets an alt attribute copied from its tooltip and
                // attribute-encoded, since tooltips contain data labels.
                mapArea.MapAreaAttributes = string.Format("alt=\"{0}\"", HttpUtility.HtmlAttributeEncode(mapArea.ToolTip));
            }
        }

        /// <summary>
        /// Sets the ASP.NET Chart Title
        /// </summary>
        /// <param name="title">The title.</param>
        private void SetAspNetChartTitle(string title)
        {
            // The single title is cleared and recreated on each draw, so repeated draws never
            // stack titles. The same text also becomes the title's tooltip.
            uxChart.Titles.Clear();

            // Set the chart title
            uxChart.Titles.Add(title);
            uxChart.Titles[0].Text = title;
            uxChart.Titles[0].Font = new Font("Tahoma", 8F, FontStyle.Bold);
            uxChart.Titles[0].ForeColor = Color.MidnightBlue;
            uxChart.Titles[0].BorderColor = System.Drawing.Color.Transparent;
            uxChart.Titles[0].BackColor = System.Drawing.Color.Transparent;
            uxChart.Titles[0].Alignment = System.Drawing.ContentAlignment.TopCenter;
            uxChart.Titles[0].ToolTip = title;
        }

        /// <summary>
        /// Draws the actual gauge series.
        /// </summary>
        /// <param name="ds">The dataset to populate the gauge series with.</param>
        private void DrawGaugeSeries(DataSet ds, string seriesName, GaugeType gaugeType, int maxValue, bool isDemo)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            if (uxRadTreeView_ChartConfig.SelectedNode != null)
            {
                // For gauge-value and custom nodes the hidden field receives the selected value;
                // any other node, including Total, clears it. When no node is selected the field
                // is left as it was.
                uxHiddenField_ChartColumn2.Value = (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeDateNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "Custom" || uxRadTreeView_ChartConfig.SelectedNode.Category == "CustomDate" ? uxRadTreeView_ChartConfig.SelectedValue : string.Empty);
            }
            HtmlGenericControl chartHTMLTag;

            // Gauge
            ColorCalculator colorCalculator = new ColorCalculator();
            // The rainbow scale turns the fill percentage into a color. That color paints the
            // Horizontal and Vertical gauges and, when face color option 0 is chosen, the
            // Silverlight gauge faces.
            colorCalculator.SetColorScale(ColorScale.Rainbow);

            int count = 0;
            int checkCount = 0;
            double pct = 0;
            bool isRainbow = int.Parse(uxRadioButtonList_FaceColor.SelectedValue) == 0;
            // The first row's COUNT must be a boxed int for this cast, and the demo table declares
            // the column as int. The count is clamped to maxValue only for the percentage: with a
            // maximum of 100, a count of 150 gives 1.0 and 25 gives 0.25, while the gauges still
            // show the raw count. A maximum of 0 makes the division 0.0/0.0, which is NaN.
            count = (int)ds.Tables[0].Rows[0]["COUNT"];
            checkCount = count;

            if (count > maxValue)
            {
                checkCount = maxValue;
            }

            pct = (double)checkCount / (double)maxValue;
            colorCalculator.SetPercentage(pct);

            // Draw the gauge
            string axisXLabel = string.Empty;
            // The label is "Total" for the Total node, even in demo mode. Otherwise real data uses
            // the selected node's value, demo data uses "(selected value)", and real data without
            // a selected node leaves it empty.
            if (uxRadTreeView_ChartConfig.SelectedNode != null && uxRadTreeView_ChartConfig.SelectedNode.Category == "Total")
            {
                axisXLabel = "Total";
            }
            else if (!isDemo && uxRadTreeView_ChartConfig.SelectedNode != null)
            {
                axisXLabel = uxRadTreeView_ChartConfig.SelectedNode.Value;
            }
            else if (isDemo)
            {
                axisXLabel = "(selected value)";
            }

            if (useSilverlightCharts)
            {
                VisifireChartContainer.Visible = true;
                uxChart.Visible = false;

                #region Silverlight Gauge Configurations
                string startString = string.Empty;
                string endString = string.Empty;
                // The face color is either the rainbow calculator's hex string or the picker's
                // color name. GetColorByteString turns it into "R:G:B" start and end strings, the
                // end one darker.
                GetColorByteString((isRainbow ? colorCalculator.GetHexString(colorCalculator.finalColor) : uxRadColorPicker_FaceColor.SelectedColor.Name), ref startString, ref endString);
                // Each Silverlight gauge type embeds its own package through an object tag sized
                // for that gauge. The init parameters are the raw count, the maximum, the title
                // with commas replaced by ":|:" and attribute-encoded, and the two face colors.
                // The content inside the tag is what a browser without the plugin shows. A gauge
                // type with no case adds nothing here.
                switch ((int)gaugeType)
                {
                    case GaugeType.FullColorable :
                        sb.Append("<div id=\"silverlightControlHost\" style=\"text-align:center;\">");
                        sb.Append("<object id=\"silverlight\" data=\"data:application/x-silverlight,\" type=\"application/x-silverlight-2\" width=\"400px\" height=\"400px\">");
                        sb.Append("<param name=\"source\" value=\"Gauges/FullGauge3.xap\"/>");
                        sb.Append("<param name=\"background\" value=\"white\" />");
                        sb.Append("<param name=\"windowless\" value=\"true\" />");
                        sb.Append("<param name=\"minRuntimeVersion\" value=\"3.0.40624.0\" />");
                        sb.AppendFormat("<param name=\"initParams\" value=\"DisplayValue={0},MaxValue={1},Title={2},FaceColorStart={3},FaceColorEnd={4}\" />", ds.Tables[0].Rows[0]["COUNT"].ToString(), maxValue, HttpUtility.HtmlAttributeEncode(uxTextBox_ChartTitle.Text.Replace(",", ":|:")), startString, endString);
                        sb.Append("<a href=\"http://go.microsoft.com/fwlink/?LinkID=124807\" style=\"text-decoration: none;\">");
                        sb.Append("<img src=\"http://go.microsoft.com/fwlink/?LinkId=108181\" alt=\"Get Microsoft Silverlight\" style=\"border-style: none\"/>");
                        sb.Append("</a>");
                        sb.Append("<br/>Click on the graphic to install Microsoft® Silverlight™; for enhanced charting capabilities.");
                        sb.Append("<br/>You'll need to restart the browser after installation.");
                        sb.Append("<br/>If you do not wish to install Microsoft® Silverlight™; <a href=\"javascript:disableSilverlightCharts();\">click here</a> to disable iSupport's Silverlight™ integration in Preferences.");
                        sb.Append("</object>");
                        sb.Append("</div>");

                        chartHTMLTag = new HtmlGenericControl("div");
                        chartHTMLTag.ID = "FullColorableGauge";
                        chartHTMLTag.InnerHtml = sb.ToString();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(chartHTMLTag);
                        break;

                    case GaugeType.HalfColorable:
                        sb.Append("<div id=\"silverlightControlHost\" style=\"text-align:center;\">");
                        sb.Append("<object id=\"silverlight\" data=\"data:application/x-silverlight,\" type=\"application/x-silverlight-2\" width=\"272.667px\" height=\"184.667px\">");
                        sb.Append("<param name=\"source\" value=\"Gauges/HalfGauge3.xap\"/>");
                        sb.Append("<param name=\"background\" value=\"white\" />");
                        sb.Append("<param name=\"windowless\" value=\"true\" />");
                        sb.Append("<param name=\"minRuntimeVersion\" value=\"3.0.40624.0\" />");
                        sb.AppendFormat("<param name=\"initParams\" value=\"DisplayValue={0},MaxValue={1},Title={2},FaceColorStart={3},FaceColorEnd={4}\" />", ds.Tables[0].Rows[0]["COUNT"].ToString(), maxValue, HttpUtility.HtmlAttributeEncode(uxTextBox_ChartTitle.Text.Replace(",", ":|:")), startString, endString);
                        sb.Append("<a href=\"http://go.microsoft.com/fwlink/?LinkID=124807\" style=\"text-decoration: none;\">");
                        sb.Append("<img src=\"http://go.microsoft.com/fwlink/?LinkId=108181\" alt=\"Get Microsoft Silverlight\" style=\"border-style: none\"/>");
                        sb.Append("</a>");
                        sb.Append("<br/>Click on the graphic to install Microsoft® Silverlight™; for enhanced charting capabilities.");
                        sb.Append("<br/>You'll need to restart the browser after installation.");
                        sb.Append("<br/>If you do not wish to install Microsoft® Silverlight™; <a href=\"javascript:disableSilverlightCharts();\">click here</a> to disable iSupport's Silverlight™ integration in Preferences.");
                        sb.Append("</object>");
                        sb.Append("</div>");

                        chartHTMLTag = new HtmlGenericControl("div");
                        chartHTMLTag.ID = "HalfColorableGauge";
                        chartHTMLTag.InnerHtml = sb.ToString();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(chartHTMLTag);
                        break;

                    case GaugeType.HorizontalThermometer:
                        sb.Append("<div id=\"silverlightControlHost\" style=\"text-align:center;\">");
                        sb.Append("<object id=\"silverlight\" data=\"data:application/x-silverlight,\" type=\"application/x-silverlight-2\" width=\"400px\" height=\"190px\">");
                        sb.Append("<param name=\"source\" value=\"Gauges/HorizontalThermometer3.xap\"/>");
                        sb.Append("<param name=\"background\" value=\"white\" />");
                        sb.Append("<param name=\"windowless\" value=\"true\" />");
                        sb.Append("<param name=\"minRuntimeVersion\" value=\"3.0.40624.0\" />");
                        sb.AppendFormat("<param name=\"initParams\" value=\"DisplayValue={0},MaxValue={1},Title={2},FaceColorStart={3},FaceColorEnd={4}\" />", ds.Tables[0].Rows[0]["COUNT"].ToString(), maxValue, HttpUtility.HtmlAttributeEncode(uxTextBox_ChartTitle.Text.Replace(",", ":|:")), startString, endString);
                        sb.Append("<a href=\"http://go.microsoft.com/fwlink/?LinkID=124807\" style=\"text-decoration: none;\">");
                        sb.Append("<img src=\"http://go.microsoft.com/fwlink/?LinkId=108181\" alt=\"Get Microsoft Silverlight\" style=\"border-style: none\"/>");
                        sb.Append("</a>");
                        sb.Append("<br/>Click on the graphic to install Microsoft® Silverlight™; for enhanced charting capabilities.");
                        sb.Append("<br/>You'll need to restart the browser after installation.");
                        sb.Append("<br/>If you do not wish to install Microsoft® Silverlight™; <a href=\"javascript:disableSilverlightCharts();\">click here</a> to disable iSupport's Silverlight™ integration in Preferences.");
                        sb.Append("</object>");
                        sb.Append("</div>");

                        chartHTMLTag = new HtmlGenericControl("div");
                        chartHTMLTag.ID = "HorizontalThermometer";
                        chartHTMLTag.InnerHtml = sb.ToString();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(chartHTMLTag);
                        break;

                    case GaugeType.VerticalThermometer:
                        sb.Append("<div id=\"silverlightControlHost\" style=\"text-align:center;\">");
                        sb.Append("<object id=\"silverlight\" data=\"data:application/x-silverlight,\" type=\"application/x-silverlight-2\" width=\"200px\" height=\"425px\">");
                        sb.Append("<param name=\"source\" value=\"Gauges/VerticalThermometer3.xap\"/>");
                        sb.Append("<param name=\"background\" value=\"white\" />");
                        sb.Append("<param name=\"windowless\" value=\"true\" />");
                        sb.Append("<param name=\"minRuntimeVersion\" value=\"3.0.40624.0\" />");
                        sb.AppendFormat("<param name=\"initParams\" value=\"DisplayValue={0},MaxValue={1},Title={2},FaceColorStart={3},FaceColorEnd={4}\" />", ds.Tables[0].Rows[0]["COUNT"].ToString(), maxValue, HttpUtility.HtmlAttributeEncode(uxTextBox_ChartTitle.Text.Replace(",", ":|:")), startString, endString);
                        sb.Append("<a href=\"http://go.microsoft.com/fwlink/?LinkID=124807\" style=\"text-decoration: none;\">");
                        sb.Append("<img src=\"http://go.microsoft.com/fwlink/?LinkId=108181\" alt=\"Get Microsoft Silverlight\" style=\"border-style: none\"/>");
                        sb.Append("</a>");
                        sb.Append("<br/>Click on the graphic to install Microsoft® Silverlight™; for enhanced charting capabilities.");
                        sb.Append("<br/>You'll need to restart the browser after installation.");
                        sb.Append("<br/>If you do not wish to install Microsoft® Silverlight™; <a href=\"javascript:disableSilverlightCharts();\">click here</a> to disable iSupport's Silverlight™ integration in Preferences.");
                        sb.Append("</object>");
                        sb.Append("</div>");

                        chartHTMLTag = new HtmlGenericControl("div");
                        chartHTMLTag.ID = "VerticalThermometer";
                        chartHTMLTag.InnerHtml = sb.ToString();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(chartHTMLTag);
                        break;

                    case GaugeType.QuarterColorable:
                        sb.Append("<div id=\"silverlightControlHost\" style=\"text-align:center;\">");
                        sb.Append("<object id=\"silverlight\" data=\"data:application/x-silverlight,\" type=\"application/x-silverlight-2\" width=\"160.5px\" height=\"168px\">");
                        sb.Append("<param name=\"source\" value=\"Gauges/QuarterGauge3.xap\"/>");
                        sb.Append("<param name=\"background\" value=\"white\" />");
                        sb.Append("<param name=\"windowless\" value=\"true\" />");
                        sb.Append("<param name=\"minRuntimeVersion\" value=\"3.0.40624.0\" />");
                        sb.AppendFormat("<param name=\"initParams\" value=\"DisplayValue={0},MaxValue={1},Title={2},FaceColorStart={3},FaceColorEnd={4}\" />", ds.Tables[0].Rows[0]["COUNT"].ToString(), maxValue, HttpUtility.HtmlAttributeEncode(uxTextBox_ChartTitle.Text.Replace(",", ":|:")), startString, endString);
                        sb.Append("<a href=\"http://go.microsoft.com/fwlink/?LinkID=124807\" style=\"text-decoration: none;\">");
                        sb.Append("<img src=\"http://go.microsoft.com/fwlink/?LinkId=108181\" alt=\"Get Microsoft Silverlight\" style=\"border-style: none\"/>");
                        sb.Append("</a>");
                        sb.Append("<br/>Click on the graphic to install Microsoft® Silverlight™; for enhanced charting capabilities.");
                        sb.Append("<br/>You'll need to restart the browser after installation.");
                        sb.Append("<br/>If you do not wish to install Microsoft® Silverlight™; <a href=\"javascript:disableSilverlightCharts();\">click here</a> to disable iSupport's Silverlight™ integration in Preferences.");
                        sb.Append("</object>");
                        sb.Append("</div>");

                        chartHTMLTag = new HtmlGenericControl("div");
                        chartHTMLTag.ID = "QuarterColorableGauge";
                        chartHTMLTag.InnerHtml = sb.ToString();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(chartHTMLTag);
                        break;

                    // Horizontal and Vertical gauges are Visifire charts rather than gauge
                    // packages. Each is one bar or column with the Y maximum set to maxValue and
                    // the point colored by the rainbow calculator. They use the same quoted-XML
                    // startup script as DrawChartSeries, and the face color option is not offered
                    // for these types.
                    case GaugeType.Horizontal:
                        sb.Append("<div id=\"VisifireChart\" style=\"text-align:center;\">");
                        sb2.Append("' <vc:Chart xmlns:vc=\"clr-namespace:Visifire.Charts;assembly=SLVisifire.Charts\" Watermark=\"False\" ");
                        sb2.Append(" Width=\"333.33\" Height=\"190\" BorderThickness=\"1\" View3D=\"True\" Theme=\"Theme1\" Bevel=\"True\" LightingEnabled=\"False\" ShadowEnabled=\"True\">");
                        sb2.AppendFormat("<vc:Chart.Titles><vc:Title Text=\"{0}\"/></vc:Chart.Titles>", HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(uxTextBox_ChartTitle.Text)));
                        sb2.AppendFormat("<vc:Chart.AxesY><vc:Axis AxisMaximum=\"{0}\"/></vc:Chart.AxesY>", maxValue);
                        sb2.AppendFormat("<vc:Chart.AxesX><vc:Axis Title=\"{0}\"><vc:Axis.AxisLabels><vc:AxisLabels Enabled=\"false\" /></vc:Axis.AxisLabels></vc:Axis></vc:Chart.AxesX>", HttpUtility.HtmlEncode(axisXLabel.Replace("'", "\\'")));
                        sb2.AppendFormat("<vc:Chart.Series><vc:DataSeries MarkerEnabled=\"False\" Name=\"{0}\" RenderAs=\"Bar\" AxisYType=\"Primary\">", seriesName);
                        sb2.AppendFormat("<vc:DataSeries.DataPoints><vc:DataPoint AxisXLabel=\"{0}\" YValue=\"{1}\" Color=\"{2}\" />", HttpUtility.HtmlEncode(axisXLabel.Replace("'", "\\'")), ds.Tables[0].Rows[0]["COUNT"].ToString(), colorCalculator.GetHexString(colorCalculator.finalColor));
                        sb2.Append("</vc:DataSeries.DataPoints></vc:DataSeries></vc:Chart.Series></vc:Chart>' ");
                        sb.Append("</div>");

                        // Render Silverlight charts
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), string.Format("onload_{0}", Guid.NewGuid().ToString()), string.Format("var vChart = new Visifire(\"Visifire/SL.Visifire.Charts.xap\",333.33,190); vChart.setWindowlessState(true); vChart.setDataXml({0}); vChart.render(\"VisifireChart\");", sb2.ToString()), true);
                        
                        chartHTMLTag = new HtmlGenericControl("div");
                        chartHTMLTag.ID = "HorizontalGauge";
                        chartHTMLTag.InnerHtml = sb.ToString();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(chartHTMLTag);
                        break;

                    // Same as the Horizontal case, but sized 200 by 425 in both the XML and the
                    // script, and rendered as a column.
                    case GaugeType.Vertical:
                        sb.Append("<div id=\"VisifireChart\" style=\"text-align:center;\">");
                        sb2.Append("' <vc:Chart xmlns:vc=\"clr-namespace:Visifire.Charts;assembly=SLVisifire.Charts\" Watermark=\"False\" ");
                        sb2.Append(" Width=\"200\" Height=\"425\" BorderThickness=\"1\" View3D=\"True\" Theme=\"Theme1\" Bevel=\"True\" LightingEnabled=\"False\" ShadowEnabled=\"True\">");
                        sb2.AppendFormat("<vc:Chart.Titles><vc:Title Text=\"{0}\"/></vc:Chart.Titles>", HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(uxTextBox_ChartTitle.Text)));
                        sb2.AppendFormat("<vc:Chart.AxesY><vc:Axis AxisMaximum=\"{0}\"/></vc:Chart.AxesY>", maxValue);
                        sb2.AppendFormat("<vc:Chart.AxesX><vc:Axis Title=\"{0}\"><vc:Axis.AxisLabels><vc:AxisLabels Enabled=\"false\" /></vc:Axis.AxisLabels></vc:Axis></vc:Chart.AxesX>", HttpUtility.HtmlEncode(axisXLabel.Replace("'", "\\'")));
                        sb2.AppendFormat("<vc:Chart.Series><vc:DataSeries MarkerEnabled=\"False\" Name=\"{0}\" RenderAs=\"Column\" AxisYType=\"Primary\">", seriesName);
                        sb2.AppendFormat("<vc:DataSeries.DataPoints><vc:DataPoint AxisXLabel=\"{0}\" YValue=\"{1}\" Color=\"{2}\" />", HttpUtility.HtmlEncode(axisXLabel.Replace("'", "\\'")), ds.Tables[0].Rows[0]["COUNT"].ToString(), colorCalculator.GetHexString(colorCalculator.finalColor));
                        sb2.Append("</vc:DataSeries.DataPoints></vc:DataSeries></vc:Chart.Series></vc:Chart>' ");
                        sb.Append("</div>");

                        // Render Silverlight charts
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), string.Format("onload_{0}", Guid.NewGuid().ToString()), string.Format("var vChart = new Visifire(\"Visifire/SL.Visifire.Charts.xap\",200,425); vChart.setWindowlessState(true); vChart.setDataXml({0}); vChart.render(\"VisifireChart\");", sb2.ToString()), true);

                        chartHTMLTag = new HtmlGenericControl("div");
                        chartHTMLTag.ID = "VerticalGauge";
                        chartHTMLTag.InnerHtml = sb.ToString();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(chartHTMLTag);
                        break;
                }
                #endregion
            }
            else
            {
                #region ASP.NET Gauge Configurations
                // Without Silverlight every gauge type becomes a one-row ASP.NET chart. The label
                // and raw count go into a table with the same column names as query results, and
                // the calculator's color tints the series.
                VisifireChartContainer.Visible = false;
                uxChart.Visible = true;
                DataTable tempTable = new DataTable();
                tempTable.Columns.Add("COUNT_DISPLAY");
                tempTable.Columns.Add("COUNT");
                DataRow newRow = tempTable.NewRow();
                newRow["COUNT_DISPLAY"] = axisXLabel;
                newRow["COUNT"] = count;
                tempTable.Rows.Add(newRow);

                // Horizontal types render as a bar at 333 by 185 pixels. Every other type, the
                // colorable ones included, becomes a column at 185 by 400. The size is set after
                // SetAspNetChartSeries because that method applies its own default size.
                SetAspNetChartSeries(colorCalculator, tempTable, (gaugeType == GaugeType.HorizontalThermometer || gaugeType == GaugeType.Horizontal ? SeriesChartType.Bar : SeriesChartType.Column), false, maxValue);
                uxChart.Width = (gaugeType == GaugeType.HorizontalThermometer || gaugeType == GaugeType.Horizontal ? Unit.Pixel(333) : Unit.Pixel(185));
                uxChart.Height = (gaugeType == GaugeType.HorizontalThermometer || gaugeType == GaugeType.Horizontal ? Unit.Pixel(185) : Unit.Pixel(400));
                #endregion
            }
        }

        #region Color Parsing
        private string ParseColorHex(string color, string defaultColor)
        {
            // Normalizes a color string to "#rrggbb". A 7-character string beginning "#" is
            // returned as it is. An 8-character string beginning "ff", the ARGB hex form
            // Color.Name gives for an opaque unnamed color, loses that prefix, so "ff1e90ff"
            // becomes "#1e90ff". Six characters without "#" get one. Anything else, such as the
            // name "Red", returns the default, and a null string throws.
            if (color.Length == 7 && color.StartsWith("#"))
            {
                return color;
            }
            else if (color.Length == 8 && color.StartsWith("ff"))
            {
                return "#" + color.Substring(2);
            }
            else if (color.Length == 6 && !color.StartsWith("#"))
            {
                return "#" + color;
            }

            return defaultColor;
        }

        private Color ParseColor(string color, Color defaultColor)
        {
            // Empty strings and lengths other than 6 or 7 return the default. "#rrggbb" goes to
            // ColorTranslator.FromHtml, and six characters get a "#" first, so "1e90ff" gives
            // DodgerBlue's value. A 7-character string without "#" also returns the default.
            if (color == string.Empty || color.Length < 6 || color.Length > 7)
            {
                return defaultColor;
            }
            else if (color.Length == 7 && color.StartsWith("#"))
            {
                return System.Drawing.ColorTranslator.FromHtml(color);
            }
            else if (color.Length == 6 && !color.StartsWith("#"))
            {
                color = "#" + color;
                return System.Drawing.ColorTranslator.FromHtml(color);
            }

            return defaultColor;
        }

        private void GetColorByteString(string colorString, ref string startString, ref string endString)
        {
            // The input is normalized through ParseColorHex and then ParseColor, both defaulting
            // to DodgerBlue, and written as "R:G:B", so DodgerBlue gives "30:144:255". The end
            // string holds the same color darkened by 0.18 with ControlPaint.Dark.
            Color valuesColor = ParseColor(ParseColorHex(colorString, "#1e90ff"), Color.DodgerBlue);
            startString = string.Format("{0}:{1}:{2}", valuesColor.R, valuesColor.G, valuesColor.B);
            valuesColor = System.Windows.Forms.ControlPaint.Dark(valuesColor, .18f);
            endString = string.Format("{0}:{1}:{2}", valuesColor.R, valuesColor.G, valuesColor.B);
        }
        #endregion

        #region Demo Functions
        /// <summary>
        /// Draws the demo chart when no query loaded
        /// </summary>
        private void DrawDemoSeries()
        {
            // The demo drawing mirrors DrawGroupSeries: both type combos are parsed, and four
            // random rows stand in for real results.
            ChartSeriesType seriesType = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), uxRadComboBox_ChartTypes.SelectedValue);
            GaugeType gaugeType = (GaugeType)int.Parse(uxRadComboBox_GaugeTypes.SelectedValue);

            // Configure the demo parameters
            DataSet demoRows = GetDemoData();

            if (IsChart)
            {
                // Passing "Series" with an empty column is the pair DrawChartSeries treats as a
                // demo word cloud. The labels are still updated when a query and a labelled node
                // exist, such as a date column waiting for its date part.
                DrawChartSeries(demoRows, "Series", string.Empty, seriesType);

                if (!string.IsNullOrEmpty(uxQueryPicker_Manager.SelectedQuery) && uxRadTreeView_ChartConfig.SelectedNode != null && !string.IsNullOrEmpty(uxRadTreeView_ChartConfig.SelectedNode.Text))
                {
                    QueryLoadSpan loadSpan = new QueryLoadSpan();
                    loadSpan.Module.Load = true;
                    Query query = QueryService.Get(int.Parse(uxQueryPicker_Manager.SelectedQuery), loadSpan);
                    uxLabel_Top.Text = string.Format("Only Include the Top {0} Values Based Upon Total {1}:", uxRadTreeView_ChartConfig.SelectedNode.Text, query.Module);
                    uxLabel_Take.Text = string.Format("Only Include the First {0} Values Based Upon Total {1}:", uxRadTreeView_ChartConfig.SelectedNode.Text, query.Module);
                }
            }
            else
            {
                // A demo gauge reads only the first random row, so it shows a value from 0 to 35
                // against the current maximum.
                DrawGaugeSeries(demoRows, "Series", gaugeType, MaxGaugeValue, true);
            }
        }

        /// <summary>
        /// Gets the demo data.
        /// </summary>
        private DataSet GetDemoData()
        {
            // Random is seeded from the hash of the current tick count, so each draw gets new
            // values and the demo preview changes on every postback. COUNT is random from 0 to 35,
            // since Next's upper bound is exclusive, and COUNT_DISPLAY holds the integers 0 to 3
            // as labels.
            Random random = new Random(DateTime.Now.Ticks.GetHashCode());
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("COUNT", typeof(int)));
            dt.Columns.Add(new DataColumn("COUNT_DISPLAY", typeof(int)));

            DataSet ds = new DataSet();
            ds.Tables.Add(dt);

            for (int i = 0; i < 4; i++)
            {
                DataRow row = dt.NewRow();
                row["COUNT"] = random.Next(36);
                row["COUNT_DISPLAY"] = i;
                dt.Rows.Add(row);
            }

            return ds;
        }

        #endregion

        /// <summary>
        /// Handles the SelectedIndexChanged event of the uxRadioButtonList_GaugeOrChart control.
        /// </summary>
        protected void uxRadioButtonList_GaugeOrChart_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The panels, labels and tree are updated before the redraw because DrawSeries reads
            // both the tree selection and IsChart.
            HandleGaugeOrChartChange();
            DrawSeries();
        }

        /// <summary>
        /// Handles the gauge or chart change.
        /// </summary>
        private void HandleGaugeOrChartChange()
        {
            // Chart mode shows the chart types, Top, Take and sort direction. Gauge mode shows the
            // gauge types and maximum, plus the face color for colorable and thermometer gauges
            // only.
            uxPlaceHolder_ChartTypes.Visible = IsChart;
            uxPlaceHolder_GaugeTypes.Visible = uxPlaceHolder_MaxGaugeValue.Visible = !IsChart;
            uxPlaceHolder_Top.Visible = uxPlaceHolder_Take.Visible = uxPlaceHolder_SortDirection.Visible = IsChart;
            uxPlaceHolder_FaceColor.Visible = (!IsChart && (int.Parse(uxRadComboBox_GaugeTypes.SelectedValue) == GaugeType.FullColorable || int.Parse(uxRadComboBox_GaugeTypes.SelectedValue) == GaugeType.HalfColorable || int.Parse(uxRadComboBox_GaugeTypes.SelectedValue) == GaugeType.QuarterColorable || int.Parse(uxRadComboBox_GaugeTypes.SelectedValue) == GaugeType.HorizontalThermometer || int.Parse(uxRadComboBox_GaugeTypes.SelectedValue) == GaugeType.VerticalThermometer));
            uxRadColorPicker_FaceColor.Visible = uxTextBox_FaceColor.Visible = (int.Parse(uxRadioButtonList_FaceColor.SelectedValue) == 1);

            // Set Labels
            uxLabel_ChartTitle.Text = (IsChart ? "Chart Title:" : "Gauge Title:");
            uxLabel_StepOne.Text = (IsChart ? "Step 1: Select a Starting View or Chart:" : "Step 1: Select a Starting View or Gauge:");
            uxLabel_StepTwo.Text = (IsChart ? "Step 2: Select a Value to Chart:" : "Step 2: Select a Value to Gauge:");
            uxLabel_StepThree.Text = (IsChart ? "Step 3: Configure Chart Parameters:" : "Step 3: Configure Gauge Parameters:");
            
            // When a node is selected, its column pair is found by the usual parent and
            // grandparent rule, and the tree is then reshaped for the new mode.
            if (uxRadTreeView_ChartConfig.SelectedNode != null)
            {
                string[] nodeValues = null;

                if (uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart" || uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeNode")
                {
                    nodeValues = uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Value.Split(":".ToCharArray());
                }
                else if (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeDateNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "CustomDate")
                {
                    nodeValues = uxRadTreeView_ChartConfig.SelectedNode.ParentNode.ParentNode.Value.Split(":".ToCharArray());
                }
                else
                {
                    nodeValues = uxRadTreeView_ChartConfig.SelectedNode.Value.Split(":".ToCharArray());
                }

                // If not a chart and its a date or a column, then load the gauge value nodes
                if (!IsChart && (uxRadTreeView_ChartConfig.SelectedNode.Category == "Column" || uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart"))
                {
                    // Switching to gauge mode on a column or date part loads that column's
                    // distinct values as children, querying the results again each time. The
                    // children are cleared first so values from an earlier load are not repeated,
                    // and when no rows come back the node stays without children.
                    QueryLoadSpan loadSpan = new QueryLoadSpan();
                    loadSpan.ViewName.Load = true;
                    loadSpan.Query.Load = true;
                    Query query = QueryService.Get(int.Parse(uxQueryPicker_Manager.SelectedQuery), loadSpan);

                    // Use String.Empty as a default (can't be null)
                    string categoryString = string.Empty;
                    DataSet ds = null;

                    if (uxRadTreeView_ChartConfig.SelectedNode.Category == "Column")
                    {
                        ds = QueryResultsService.GetGaugeRows(query, nodeValues[0], new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                        categoryString = "GaugeNode";
                    }
                    else if (uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart")
                    {
                        ds = QueryResultsService.GetGaugeRows(query, nodeValues[0], new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), (DatePart)int.Parse(uxRadTreeView_ChartConfig.SelectedValue));
                        categoryString = "GaugeDateNode";
                    }

                    // Add the nodes
                    uxRadTreeView_ChartConfig.SelectedNode.Nodes.Clear();
                    
                    if (DataAccessHelper.DataSetContainsRows(ds))
                    {
                        EnumerableRowCollection<RadTreeNode> enumRadTreeNodes =
                          from row in ds.Tables[0].AsEnumerable()
                          select new RadTreeNode()
                          {
                              Text = row.Field<string>("GAUGE_VALUE"),
                              Value = row.Field<string>("GAUGE_VALUE"),
                              Category = categoryString,
                              AllowEdit = false
                          };

                        uxRadTreeView_ChartConfig.SelectedNode.Nodes.AddRange(enumRadTreeNodes.Cast<RadTreeNode>());

                        RadTreeNode customNode = new RadTreeNode(string.Format("Add unlisted {0}", uxRadTreeView_ChartConfig.SelectedNode.Text), "Custom");
                        customNode.Category = (uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart" ? "CustomDate" : "Custom");
                        customNode.AllowEdit = true;
                        uxRadTreeView_ChartConfig.SelectedNode.Nodes.Add(customNode);
                        uxRadTreeView_ChartConfig.CollapseAllNodes();
                        uxRadTreeView_ChartConfig.SelectedNode.ExpandParentNodes();
                        uxRadTreeView_ChartConfig.SelectedNode.Expanded = true;
                    }
                }
                else
                {
                    // Remove the children nodes from the other nodes
                    if (uxRadTreeView_ChartConfig.SelectedNode.Category == "Column" || uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart")
                    {
                        // In chart mode, or for any other node, gauge children are dropped: a
                        // column or date part loses its value children, and a selected value or
                        // custom node passes the selection to its parent. Afterwards every
                        // unselected top-level node loses its children, which also removes Day,
                        // Month and Year from date columns that are not selected.
                        uxRadTreeView_ChartConfig.SelectedNode.Nodes.Clear();
                    }
                    else if (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeDateNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "Custom" || uxRadTreeView_ChartConfig.SelectedNode.Category == "CustomDate")
                    {
                        uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Selected = true;
                        uxRadTreeView_ChartConfig.SelectedNode.Nodes.Clear();
                    }

                    // Clear the selected
                    foreach (RadTreeNode node in uxRadTreeView_ChartConfig.Nodes)
                    {
                        if (!node.Selected)
                        {
                            node.Nodes.Clear();
                        }
                    }
                }
            }

            // The Total node, valued "::-1" (empty alias, empty sort expression, filter -1),
            // exists only in gauge mode: it is appended once when missing and removed in chart
            // mode. An empty tree gets no Total node, so without a query there is none.
            if (uxRadTreeView_ChartConfig.Nodes.Count > 0)
            {
                if (!IsChart && uxRadTreeView_ChartConfig.Nodes.FindNodeByValue(string.Format("{0}:{1}:{2}", string.Empty, string.Empty, -1)) == null)
                {
                    RadTreeNode totalNode = new RadTreeNode("Total", string.Format("{0}:{1}:{2}", string.Empty, string.Empty, -1));
                    totalNode.Category = "Total";
                    totalNode.AllowEdit = false;
                    uxRadTreeView_ChartConfig.Nodes.Add(totalNode);

                }
                if ((IsChart) && uxRadTreeView_ChartConfig.Nodes.FindNodeByValue(string.Format("{0}:{1}:{2}", string.Empty, string.Empty, -1)) != null)
                {
                    uxRadTreeView_ChartConfig.Nodes.Remove(uxRadTreeView_ChartConfig.Nodes.FindNodeByValue(string.Format("{0}:{1}:{2}", string.Empty, string.Empty, -1)));
                }
            }
        }

        /// <summary>
        /// Toggles the visibility of the "Top" field
        /// </summary>
        protected void uxRadioButtonList_Top_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Top option "0" means a limit will be typed in. The box is emptied on every change.
            // Turning Top on also moves Take to index 1 and hides its box, so at most one of the
            // two limits is active.
            bool visible = (int.Parse(uxRadioButtonList_Top.SelectedValue) == 0);
            uxTextBox_Top.Text = string.Empty;
            uxTextBox_Top.Visible = uxLabel_TopTextbox.Visible = visible;

            // Clear the "Take" data if it was visible
            if (visible)
            {
                uxTextBox_Take.Text = string.Empty;
                uxRadioButtonList_Take.ClearSelection();
                uxRadioButtonList_Take.SelectedIndex = 1;
                uxTextBox_Take.Visible = uxLabel_TakeTextbox.Visible = false;
            }

            DrawSeries();
        }

        /// <summary>
        /// Toggles the visibility of the "Take" field
        /// </summary>
        protected void uxRadioButtonList_Take_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirror of the Top handler: turning Take on empties the Top box, moves Top to index 1
            // and hides it.
            bool visible = (int.Parse(uxRadioButtonList_Take.SelectedValue) == 0);
            uxTextBox_Take.Text = string.Empty;
            uxTextBox_Take.Visible = uxLabel_TakeTextbox.Visible = visible;

            // Clear the top textbox if visible
            if (visible)
            {
                uxTextBox_Top.Text = string.Empty;
                uxRadioButtonList_Top.ClearSelection();
                uxRadioButtonList_Top.SelectedIndex = 1;
                uxTextBox_Top.Visible = uxLabel_TopTextbox.Visible = false;
            }

            DrawSeries();
        }

        /// <summary>
        /// Redraw the series.
        /// </summary>
        protected void uxDropDownList_SortDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            DrawSeries();
        }

        /// <summary>
        /// Toggles the Face Color Picker dropdown.
        /// </summary>
        protected void uxRadioButtonList_FaceColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Option 1 shows the picker and text box for a custom face color; option 0 hides them,
            // and the gauge uses the rainbow color.
            uxRadColorPicker_FaceColor.Visible = uxTextBox_FaceColor.Visible = (int.Parse(uxRadioButtonList_FaceColor.SelectedValue) == 1);
            DrawSeries();
        }

        /// <summary>
        /// Handles the redrawing of the series.
        /// </summary>
        protected void RedrawSeries(object sender, EventArgs e)
        {
            DrawSeries();
        }

        /// <summary>
        /// Handles changing the color of the gauge.
        /// </summary>
        protected void ColorChanged(object sender, EventArgs e)
        {
            // Parse Color
            if (sender is TextBox)
            {
                // Keeps the text box and the picker in step. Text typed in the box is parsed into
                // the picker with DodgerBlue as the fallback, so "1e90ff" selects DodgerBlue. A
                // picker change writes its color back through ParseColorHex, or "#1e90ff" when the
                // color's name is not in hex form.
                uxRadColorPicker_FaceColor.SelectedColor = ParseColor(((TextBox)sender).Text, Color.DodgerBlue);
            }
            else if (sender is RadColorPicker)
            {
                uxTextBox_FaceColor.Text = ParseColorHex(((RadColorPicker)sender).SelectedColor.Name, "#1e90ff");
            }

            DrawSeries();
        }

        /// <summary>
        /// Handles the query selection change and fills the chart configuration tree with the query's columns.
        /// </summary>
        protected void uxQueryPicker_Manager_SelectedValueChanged(object sender, RadTreeNodeEventArgs e)
        {
            // Choosing a query rebuilds the tree from the query's definition, dropping any
            // previous selection and children. Only columns whose display order or categorization
            // level is above 0 are listed, and columns with the Year or Elapsed date format are
            // skipped.
            QueryLoadSpan loadSpan = new QueryLoadSpan();
            loadSpan.Query.Load = true;
            Query query = QueryService.Get(int.Parse(e.Node.Value), loadSpan);

            // Insert the query columns into the tree configuration
            uxRadTreeView_ChartConfig.Nodes.Clear();

            foreach (QueryColumn column in query.QueryDefinition.Columns)
            {
                if (column.DisplayOrder > 0 || column.CategorizationLevel > 0)
                {
                    if (column.DateFormat != QueryColumn.DateColumnFormat.Year && column.DateFormat != QueryColumn.DateColumnFormat.Elapsed)
                    {
                        // Each node's value is "alias:sort expression:filter type". The alias
                        // stands in when there is no sort expression, and every filter type except
                        // Date becomes None, so alias "Status" without a sort expression gives
                        // "Status:Status:" followed by None's number. Date-filtered columns get
                        // the DateColumn category, so a date part must be picked under them.
                        QueryFilter.FilterTypes filterType = (column.FilterType == QueryFilter.FilterTypes.Date ? QueryFilter.FilterTypes.Date : QueryFilter.FilterTypes.None);
                        string sortExpression = (string.IsNullOrEmpty(column.SortExpression) ? column.ColumnAlias : column.SortExpression);
                        uxRadTreeView_ChartConfig.Nodes.Add(new RadTreeNode(column.Caption, string.Format("{0}:{1}:{2}", column.ColumnAlias, sortExpression, ((int)filterType).ToString()))
                        {
                            AllowEdit = false
                        });
                        uxRadTreeView_ChartConfig.Nodes[uxRadTreeView_ChartConfig.Nodes.Count - 1].Category = (column.FilterType == QueryFilter.FilterTypes.Date ? "DateColumn" : "Column");
                    }
                }
            }

            // Append the total node
            if (!IsChart && uxRadTreeView_ChartConfig.Nodes.FindNodeByValue(string.Format("{0}:{1}:{2}", string.Empty, string.Empty, -1)) == null)
            {
                RadTreeNode totalNode = new RadTreeNode("Total", string.Format("{0}:{1}:{2}", string.Empty, string.Empty, -1));
                totalNode.Category = "Total";
                totalNode.AllowEdit = false;
                uxRadTreeView_ChartConfig.Nodes.Add(totalNode);
            }

            // Draw the demo series
            DrawSeries();

            // Append the query to the chart object
            uxHiddenField_QueryId.Value = e.Node.Value;
            // The tree was just rebuilt and nothing in it is selected, so the draw above always
            // shows demo data. The query identifier is kept for the viewer hand-off, and the
            // labels hold placeholder text until a node is chosen.
            uxLabel_Top.Text = "Only Include the Top (Entity) Values Based Upon Total (View Entity):";
            uxLabel_Take.Text = "Only Include the First (Entity) Values Based Upon Total (View Entity):";
        }

        /// <summary>
        /// Handles the Click event of the uxButton_Save control.
        /// Handles the saving/updating of chart preferences and configuration.
        /// </summary>
        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            // ############ Validation First ###############
            if (uxTextBox_ChartTitle.Text == string.Empty)
            {
                // Validation stops at the first failure: a missing title, no selected node, a date
                // column without a date part, or, in gauge mode, anything other than a gauge
                // value, custom value or Total. Each failure raises a browser alert and redraws,
                // so the preview is still there after the postback.
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "nameRequired", "alert('A title is required.');", true);
                DrawSeries();
                return;
            }
            else if (uxRadTreeView_ChartConfig.SelectedNode == null)
            {
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "chartValueRequired", "alert('A value to chart is required.');", true);
                DrawSeries();
                return;
            }
            else if (uxRadTreeView_ChartConfig.SelectedNode.Category == "DateColumn")
            {
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "datePartRequired", "alert('A date part to chart is required.');", true);
                DrawSeries();
                return;
            }
            else if (!IsChart && uxRadTreeView_ChartConfig.SelectedNode.Category != "GaugeNode" && uxRadTreeView_ChartConfig.SelectedNode.Category != "GaugeDateNode" && uxRadTreeView_ChartConfig.SelectedNode.Category != "Total" && uxRadTreeView_ChartConfig.SelectedNode.Category != "Custom" && uxRadTreeView_ChartConfig.SelectedNode.Category != "CustomDate")
            {
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "gaugeValueRequired", "alert('A value to gauge is required.');", true);
                DrawSeries();
                return;
            }

            // The column pair comes from the parent for date parts, gauge values and custom
            // values, from the grandparent for a value under a date part, and from the node itself
            // otherwise. For Total the node's own value gives an empty alias and sort expression.
            string[] nodeValues = null; 
            if (uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart" || uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "Custom")
            {
                nodeValues = uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else if (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeDateNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "CustomDate")
            {
                nodeValues = uxRadTreeView_ChartConfig.SelectedNode.ParentNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else
            {
                nodeValues = uxRadTreeView_ChartConfig.SelectedNode.Value.Split(":".ToCharArray());
            }


            // ######## Save it if validation passess ########

            QueryLoadSpan loadSpan = new QueryLoadSpan();
            loadSpan.Module.Load = true;
            Query query = QueryService.Get(int.Parse(uxQueryPicker_Manager.SelectedQuery), loadSpan);
            // The chart to save is built new from the session chart's identifier; the session
            // object itself is not saved. Only when that identifier marks it as new is the current
            // representative set as author.
            QueryChart chart = new QueryChart(CurrentQueryChart.Identifier);
            
            // Set General Configuration
            if (chart.IsNew)
            {
                chart.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            }
            // A total gauge stores empty count and order-by columns, which together with a Null
            // date part give the "::-1" key that SetSelectedChart later looks up.
            chart.CountColumn = (IsTotalGauge ? string.Empty : nodeValues[0]);
            chart.OrderByColumn = (IsTotalGauge ? string.Empty : nodeValues[1]);
            chart.Query = new Query(query.Identifier);
            chart.Title = uxTextBox_ChartTitle.Text;
            chart.MaxGaugeValue = MaxGaugeValue;
            chart.IsTotalGauge = IsTotalGauge;
            
            // Get chart and gauge specific config
            chart.IsChart = IsChart;
            if (!IsChart)
            {
                // A gauge stores the selected node's value as its gauge column. An empty face
                // color means the rainbow color; otherwise the picker's color is normalized to
                // "#rrggbb". Gauges that are not colorable or thermometers leave GaugeColor unset.
                // Charts store the combo's integer series type instead.
                chart.GaugeColumn = uxRadTreeView_ChartConfig.SelectedValue;
                chart.GaugeType = (GaugeType)int.Parse(uxRadComboBox_GaugeTypes.SelectedValue);

                // Set face color
                if (chart.GaugeType == GaugeType.FullColorable || chart.GaugeType == GaugeType.HalfColorable || chart.GaugeType == GaugeType.QuarterColorable || chart.GaugeType == GaugeType.HorizontalThermometer || chart.GaugeType == GaugeType.VerticalThermometer)
                {
                    chart.GaugeColor = (int.Parse(uxRadioButtonList_FaceColor.SelectedValue) == 0 ? string.Empty : ParseColorHex(uxRadColorPicker_FaceColor.SelectedColor.Name, "#1e90ff"));
                }
            }
            else
            {
                chart.ChartType = int.Parse(uxRadComboBox_ChartTypes.SelectedValue);
            }
            
            // Get Date Part Setting
            if (uxRadTreeView_ChartConfig.SelectedNode.Category == "DatePart")
            {
                // The date part follows the same rule as DrawSeries: the date-part node's own
                // value, the parent's value for a value under a date part, or Null.
                chart.DatePart = (DatePart)int.Parse(uxRadTreeView_ChartConfig.SelectedValue);
            }
            else if (uxRadTreeView_ChartConfig.SelectedNode.Category == "GaugeDateNode" || uxRadTreeView_ChartConfig.SelectedNode.Category == "CustomDate")
            {
                chart.DatePart = (DatePart)int.Parse(uxRadTreeView_ChartConfig.SelectedNode.ParentNode.Value);
            }
            else
            {
                chart.DatePart = DatePart.Null;
            }

            // Set Availability
            chart.Module = query.Module;
            // The access lists come from the session chart, where the availability handlers edited
            // them. Public availability, or a hidden availability block, clears both lists, marks
            // them dirty and turns TeamChart off. With team availability, a chart with no group or
            // representative listed becomes a team chart, while a chart with one group listed
            // stays limited to that group and is not a team chart.
            chart.GroupsWithAccess = CurrentQueryChart.GroupsWithAccess;
            chart.SupportRepresentativesWithAccess = CurrentQueryChart.SupportRepresentativesWithAccess;
            
            if (!uxPlaceHolder_AvailabilityOptions.Visible || uxDropDownList_Availability.SelectedValue == "0")  // 0: Public|1: Teams
            {
                chart.GroupsWithAccess.Clear();
                chart.SupportRepresentativesWithAccess.Clear();
                chart.GroupsWithAccess.LoadSpan.SetState(LoadSpanState.Dirty);
                chart.SupportRepresentativesWithAccess.LoadSpan.SetState(LoadSpanState.Dirty);
                chart.TeamChart = false;
            }
            else if (uxDropDownList_Availability.SelectedValue == "1")
            {
                chart.TeamChart = (CurrentQueryChart.GroupsWithAccess.Count == 0 && CurrentQueryChart.SupportRepresentativesWithAccess.Count == 0);
            }

            // Set top
            if (uxRadioButtonList_Top.SelectedValue == "0" && uxTextBox_Top.Text != string.Empty)
            {
                // Top and Take are saved only when option "0" is chosen and the box is filled;
                // otherwise they are 0, meaning no limit, which is how SetSelectedChart reads them
                // back.
                chart.Top = int.Parse(uxTextBox_Top.Text);
            }
            else
            {
                chart.Top = 0;
            }

            if (uxRadioButtonList_Take.SelectedValue == "0" && uxTextBox_Take.Text != string.Empty)
            {
                chart.Take = int.Parse(uxTextBox_Take.Text);
            }
            else
            {
                chart.Take = 0;
            }

            // Set selected sort direction
            chart.SortDirection = (ChartSortDirection)int.Parse(uxDropDownList_SortDirection.SelectedValue);
            
            // Save the chart and refresh
            bool hasDuplicateError = false;
            // A duplicate title raises DuplicateEntryException. The title from its parameters is
            // JavaScript-encoded into an alert, and the chart is not reloaded.
            try
            {
                QueryChartService.Save(chart);
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException dee)
            {
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "duplicateEntryJS", "alert('A chart with the title \\\"" + HttpUtility.JavaScriptStringEncode(dee.Parameters.Get("Title")) + "\\\" already exists.')", true);
                hasDuplicateError = true;
            }

            if (!hasDuplicateError)
            {
                // On success the saved chart is reloaded through SetSelectedChart, which replaces
                // the session chart with the stored one and fills every control again. The client
                // action depends on how the page was opened: Edit calls refreshParent(),
                // EditFromView or QueryId closes the window, and any other case alerts and then
                // navigates to Manage.aspx with the new identifier.
                SetSelectedChart(chart.Identifier, false);

                if (!string.IsNullOrEmpty(Page.Request.QueryString["Edit"]))
                {
                    ScriptManager.RegisterStartupScript(Page, GetType(), "refreshParent", "refreshParent();", true);
                }
                else if (!string.IsNullOrEmpty(Page.Request.QueryString["EditFromView"]) || !string.IsNullOrEmpty(Page.Request.QueryString["QueryId"]))
                {
                    ScriptManager.RegisterStartupScript(Page, GetType(), "closeWindow", "window.close();", true);
                }
                else
                {
                    // The message uses the session chart's type and title, which SetSelectedChart
                    // has just reloaded from storage.
                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "savedSuccessfully", string.Format("alert('The {0} \"{1}\" has been saved.'); window.location.href = 'Manage.aspx?ChartID={2}';", (CurrentQueryChart.IsChart ? "chart" : "gauge"), HttpUtility.JavaScriptStringEncode(CurrentQueryChart.Title), chart.Identifier), true);
                }

                DrawSeries();
            }
        }

        /// <summary>
        /// Handles the NodeClick event of the uxRadTreeView_ChartConfig control.
        /// </summary>
        protected void uxRadTreeView_ChartConfig_NodeClick(object sender, RadTreeNodeEventArgs e)
        {
            // 1. Is it a date specified column? or 2. is it a column?
            if (e.Node.Category == "Column" || e.Node.Category == "DateColumn")
            {
                // Column nodes carry their filter type in the third part of their value. A date
                // column gets new Day, Month and Year children, whose values are the date parts'
                // string forms and are read back with int.Parse. In gauge mode a plain column gets
                // its distinct values instead, except those containing HTML, plus the editable
                // custom node.
                string[] values = e.Node.Value.Split(":".ToCharArray());
                QueryFilter.FilterTypes filterType = (QueryFilter.FilterTypes)int.Parse(values[2]);

                // Date Part is selected
                if (filterType == QueryFilter.FilterTypes.Date)
                {
                    e.Node.Nodes.Clear();
                    e.Node.Nodes.Add(new RadTreeNode("Day", DatePart.Day.ToString()));
                    e.Node.Nodes[e.Node.Nodes.Count - 1].Category = "DatePart";
                    e.Node.Nodes[e.Node.Nodes.Count - 1].AllowEdit = false;
                    e.Node.Nodes.Add(new RadTreeNode("Month", DatePart.Month.ToString()));
                    e.Node.Nodes[e.Node.Nodes.Count - 1].Category = "DatePart";
                    e.Node.Nodes[e.Node.Nodes.Count - 1].AllowEdit = false;
                    e.Node.Nodes.Add(new RadTreeNode("Year", DatePart.Year.ToString()));
                    e.Node.Nodes[e.Node.Nodes.Count - 1].Category = "DatePart";
                    e.Node.Nodes[e.Node.Nodes.Count - 1].AllowEdit = false;
                    uxRadTreeView_ChartConfig.CollapseAllNodes();
                    e.Node.ExpandParentNodes();
                    e.Node.Expanded = true;
                }

                // No date is selected
                else if (!IsChart)
                {
                    QueryLoadSpan loadSpan = new QueryLoadSpan();
                    loadSpan.ViewName.Load = true;
                    loadSpan.Query.Load = true;
                    Query query = QueryService.Get(int.Parse(uxQueryPicker_Manager.SelectedQuery), loadSpan);

                    DataSet ds = QueryResultsService.GetGaugeRows(query, values[0], new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                    e.Node.Nodes.Clear();
                    
                    if (DataAccessHelper.DataSetContainsRows(ds))
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            if (!HtmlUtility.TextHasHtml(row.Field<string>("GAUGE_VALUE"), Server))
                            {
                                e.Node.Nodes.Add(new RadTreeNode()
                                {
                                    Text = row.Field<string>("GAUGE_VALUE"),
                                    Value = row.Field<string>("GAUGE_VALUE"),
                                    Category = "GaugeNode",
                                    AllowEdit = false
                                });
                            }
                        }

                        RadTreeNode customNode = new RadTreeNode(string.Format("Add unlisted {0}", e.Node.Text), "Custom");
                        customNode.Category = (e.Node.Category == "DatePart" ? "CustomDate" : "Custom");
                        customNode.AllowEdit = true;
                        e.Node.Nodes.Add(customNode);
                        uxRadTreeView_ChartConfig.CollapseAllNodes();
                        e.Node.ExpandParentNodes();
                        e.Node.Expanded = true;
                    }
                }
            }
            else if (!IsChart && e.Node.Category == "DatePart")
            {
                // In gauge mode, clicking a date part loads the column's values grouped by that
                // date part. The column alias comes from the parent node's value, and the children
                // are cleared before the new ones are added.
                string[] values = e.Node.ParentNode.Value.Split(":".ToCharArray());

                QueryLoadSpan loadSpan = new QueryLoadSpan();
                loadSpan.ViewName.Load = true;
                loadSpan.Query.Load = true;
                Query query = QueryService.Get(int.Parse(uxQueryPicker_Manager.SelectedQuery), loadSpan);

                DataSet ds = QueryResultsService.GetGaugeRows(query, values[0], new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), (DatePart)int.Parse(e.Node.Value));
                e.Node.Nodes.Clear();
                
                if (DataAccessHelper.DataSetContainsRows(ds))
                {
                    EnumerableRowCollection<RadTreeNode> enumRadTreeNodes =
                        from row in ds.Tables[0].AsEnumerable()
                        select new RadTreeNode()
                        {
                            Text = row.Field<string>("GAUGE_VALUE"),
                            Value = row.Field<string>("GAUGE_VALUE"),
                            Category = "GaugeDateNode",
                            AllowEdit = false
                        };

                    e.Node.Nodes.AddRange(enumRadTreeNodes.Cast<RadTreeNode>());

                    RadTreeNode customNode = new RadTreeNode(string.Format("Add unlisted {0}", e.Node.Text), "Custom");
                    customNode.Category = (e.Node.Category == "DatePart" ? "CustomDate" : "Custom");
                    customNode.AllowEdit = true;
                    e.Node.Nodes.Add(customNode);
                    uxRadTreeView_ChartConfig.CollapseAllNodes();
                    e.Node.ExpandParentNodes();
                    e.Node.Expanded = true;
                }
            }

            // Every click ends in a redraw, so a node that still needs a child choice shows the
            // demo preview.
            DrawSeries();
        }
        #region Utility Functions
        
        protected void uxButton_ReturnFromEdit_OnClick(object sender, EventArgs e)
        {
            try
            {
                // Sets the picker's selected query to its current value; any exception from this
                // is swallowed so the page still renders.
                uxQueryPicker_Manager.SetSelectedQuery(uxQueryPicker_Manager.SelectedQuery);
            }
            catch { }
        }

        /// <summary>
        /// Substrings the helper.
        /// </summary>
        private string SubstringHelper(string s, int startIndex, int length, string suffix)
        {
            // Returns s unchanged when start plus length reaches its end, and otherwise the cut
            // followed by the suffix. With start 0 and length 20, a 20-character string is
            // unchanged and a 21-character one becomes its first 20 characters plus "...". A
            // nonzero start with a short enough string still returns the whole string.
            return (startIndex + length >= s.Length ? s : string.Format("{0}{1}", s.Substring(startIndex, length), suffix));
        }
        #endregion
        #endregion
    }
}

/*
 * Drives a page where a support rep builds or edits a threshold alert on a saved query, then
 * optionally copies it to other reps and to the members of chosen groups. The query picker fills
 * uxRadTreeView_AlertConfig with one node per shown or grouped column. Clicking a column adds
 * child nodes for its gauge values, or for a date column adds Day/Month/Year nodes that in turn
 * hold gauge values. Each node's Category says how DrawSeries and Save must read its Value: a
 * column node holds an "alias:sort:filterType" key, and a value node finds that key on its parent
 * or, under a date part, on its grandparent. The reps and groups to copy to live in two session
 * collections that survive postbacks; Page_Load seeds them on the first request and Save reads
 * them after saving the parent alert. Save then writes one copy per rep and deletes copies for
 * reps no longer listed.
 */
namespace Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.Alerts
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using global::mivaTix.Framework.Web;
    using Fenvolia.Data.Access;
    using Fenvolia.Exceptions;
    using Fenvolia.cSupport.Data;
    using Fenvolia.cSupport.Data.Proxy.Config;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.Web;
    using Fenvolia.Web.UI;
    using Fenvolia.Web.UI.WebControls;
    using Fenvolia.cSupport.Web.UI.Common.UserControls;
    using Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine;
    using Fenvolia.Desktop.MasterPages;
    using Telerik.Web.UI;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Web.ObjectDataSources;
    using Fenvolia.cSupport.Data.Proxy;

    /// <summary>
    /// The Alert Designer, which allows a Support Rep to set up an alert.
    /// </summary>
    public partial class AlertDesigner : LicensedPageBase
    {
        /// <summary>
        /// The identifier of the alert.
        /// </summary>
        private int identifier = 0;

        /// <summary>
        /// Gets the identifier of the alert.
        /// </summary>
        public int Identifier
        {
            // Reads AlertId from the query string only while the cached value is 0. A missing
            // AlertId leaves it at 0, which the rest of the page treats as "new alert"; a
            // non-numeric AlertId makes Int32.Parse throw a FormatException.
            get
            {
                if (this.identifier == 0 && Request.QueryString["AlertId"] != null)
                {
                    this.identifier = Int32.Parse(Request.QueryString["AlertId"]);
                }
                return this.identifier;
            }
        }

        /// <summary>
        /// The alert currently used on this page.
        /// </summary>
        private Alert _currentAlert;

        /// <summary>
        /// Gets the current alert.
        /// </summary>
        /// <value>The current alert.</value>
        private Alert CurrentAlert
        {
            // Loads the alert lazily, once per request, and caches it in _currentAlert. Every
            // permission check, every form fill and Save go through this getter, so they all see
            // the same instance within the request.
            get
            {
                if (_currentAlert == null)
                {
                    try
                    {
                        // The load span asks for the query's view name and module and for each
                        // child's assignee. Page_Load needs the assignees to seed
                        // SupportRepresentativesToPushTo, and Save needs them to match existing
                        // children to reps.
                        AlertLoadSpan als = new AlertLoadSpan(true);
                        als.Query.ViewName.Load = true;
                        als.Query.Module.Load = true;
                        als.Children.Assignee.Load = true;

                        // A positive identifier loads the stored alert; otherwise a blank alert
                        // with identifier 0 is built, which the rest of the page treats as IsNew.
                        if (this.Identifier > 0)
                        {
                            _currentAlert = AlertService.Get(this.Identifier, als);
                        }
                        else
                        {
                            _currentAlert = new Alert(0, als);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Redirect the user to an error page
                        FenvoliaException newException =
                            new FenvoliaException("Unable to get the specified Alert", ex);

                        // store the page in the session in case of application recycles
                        newException.AdditionalInformation.Add("IsPostBack", this.Page.IsPostBack.ToString());

                        // grab samples of the fields to determine which item will cause the failure
                        if (Request.QueryString["AlertId"] != null)
                        {
                            // The identifier is recorded only when AlertId was actually on the
                            // query string, so the published exception shows which alert failed to
                            // load.
                            newException.AdditionalInformation.Add("Alert Identifier", this.Identifier.ToString());
                        }

                        // publish the exception and redirect automatically to the generic error page
                        ExceptionManager.Publish(newException);

                        // redirect to the error page, because we cannot continue processing this request
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }

                // Response.Redirect with endResponse true ends the request, so after a load
                // failure this return is never reached with a null alert.
                return _currentAlert;
            }

            set
            {
                _currentAlert = value;
            }
        }

        /// <summary>
        /// A Support Rep to copy this protoalert to, is accessed through
        /// the session.
        /// </summary>
        /// <value>The support rep to push to.</value>
        protected SupportRepresentativeCollection SupportRepresentativesToPushTo
        {
            // Returns the session-held list of reps who get a copy of the alert on Save, creating
            // and storing an empty one on first use. Callers add and remove entries on the
            // returned object directly, so the changes persist across postbacks through the
            // session.
            get
            {
                try
                {
                    object supportRepsToPushObject = Session["SupportRepresentativesToPushTo"];
                    if (supportRepsToPushObject == null)
                    {
                        Session["SupportRepresentativesToPushTo"] = new SupportRepresentativeCollection();
                        supportRepsToPushObject = Session["SupportRepresentativesToPushTo"];
                    }
                    return (SupportRepresentativeCollection)supportRepsToPushObject;
                }
                catch
                {
                    // When the session slot holds something else, the cast throws; the slot is
                    // cleared and an unstored empty collection is returned. Changes made to that
                    // returned object are therefore lost, and the next call stores a fresh
                    // collection.
                    this.Session["SupportRepresentativesToPushTo"] = null;
                }

                // if it hasn't been created already
                return new SupportRepresentativeCollection();
            }

            set
            {
                // Page_Load assigns a new collection here on the first request, which drops
                // anything left in the session by an earlier visit to the page.
                Session["SupportRepresentativesToPushTo"] = value;
            }
        }

        /// <summary>
        /// A Group to copy this protoalert to, is accessed through
        /// the session.
        /// </summary>
        /// <value>The groups to push to.</value>
        protected GroupCollection GroupsToPushTo
        {
            // Same pattern as SupportRepresentativesToPushTo, but for groups. Save expands each
            // group into its member reps, so only group identifiers need to be kept here.
            get
            {
                try
                {
                    object groupsToPushObject = this.Session["GroupsToPushTo"];
                    if (groupsToPushObject == null)
                    {
                        Session["GroupsToPushTo"] = new GroupCollection();
                        groupsToPushObject = Session["GroupsToPushTo"];
                    }
                    return (GroupCollection)groupsToPushObject;
                }
                catch
                {
                    // A value of the wrong type is cleared, and the unstored collection below is
                    // handed back for this call only.
                    Session["GroupsToPushTo"] = null;
                }

                // if it hasn't been created already
                return new GroupCollection();
            }

            set
            {
                Session["GroupsToPushTo"] = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this alert is a total alert.
        /// </summary>
        /// <value><c>true</c> if this instance is total alert; otherwise, <c>false</c>.</value>
        public bool IsTotalAlert
        {
            get
            {
                // True only when the selected tree node is the "Total" node that the query-picker
                // handler adds at the top level. Save uses this to store an empty CountColumn, and
                // DrawGroupSeries uses it to ask for a total count.
                return this.uxRadTreeView_AlertConfig.SelectedNode.Category == "Total";
            }
        }

        /// <summary>
        /// Gets the alert's threshold.
        /// </summary>
        /// <value>The threshold.</value>
        public int Threshold
        {
            get
            {
                // An empty box gives a default of 100. Save rejects an empty box before it reads
                // this property, so the default only matters to other callers; non-numeric text
                // makes Int32.Parse throw.
                if (uxTextBox_Threshold.Text != string.Empty)
                {
                    return Int32.Parse(uxTextBox_Threshold.Text);
                }
                return 100;
            }
        }

        /// <summary>
        /// Page load event.
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">EventArgs e</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            (this.Master.Master as Site).ShowPageMenu = false;

            // support reps can only draw alerts through the query manager or from the query manager
            // users with authority can edit the alert if they created it
            if (!((this.CurrentAlert.IsNew && (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Create_Private) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Create_Shared))) ||
                (!CurrentAlert.IsNew && !CurrentAlert.Author.IsNew && QueryService.HasPermission(CurrentAlert.Query, CurrentRepProxyService.SupportRepresentative) && (CurrentAlert.Author == CurrentRepProxyService.SupportRepresentative || (CurrentAlert.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Edit_Shared))))))
            {
                // Someone who may not create or edit this alert sees only the notification bar.
                // The early return also skips SetDeleteButton and every control fill below.
                uxDiv_Wrapper.Visible = false;
                uxDiv_NotificationBar.Visible = true;
                // For an existing alert, the notification adds a sentence about editing; for a new
                // alert, only "Permission Denied." is shown.
                uxDiv_NotificationBar.InnerText = "Permission Denied." + (this.CurrentAlert.IsNew ? string.Empty : " You do not have access to edit this alert.");
                return;
            }
            else
            {
                uxDiv_NotificationBar.Visible = false;
            }

            // Preselects the query on the first request when the page was opened for a given
            // QueryId. Save later uses the same QueryId to choose between refreshing the caller
            // and redirecting.
            if (!Page.IsPostBack && !string.IsNullOrEmpty(Page.Request.QueryString["QueryId"]))
            {
                uxQueryPicker_Manager.SetSelectedQuery(Page.Request.QueryString["QueryId"]);
            }

            // Only reps allowed to create shared alerts can open the copy-to-reps/groups panel.
            // The panel is shown again on every request, so a role change takes effect on the next
            // postback.
            this.uxPlaceHolder_AvailabilityOptions.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Create_Shared);

            if (!this.Page.IsPostBack)
            {
                this.uxDiv_Help.Visible = !SysConfig.License.IsAssetManagementOnly;

                // The notification templates are loaded with their subjects, and the same
                // collection is bound to both the email and pager combos. Identifiers found in
                // either combo are therefore comparable with the alert's stored notifications.
                AlertCustomNotificationLoadSpan acnli = new AlertCustomNotificationLoadSpan(false);
                acnli.Subject.Load = true;
                AlertCustomNotificationCollection acnlic = AlertCustomNotificationCollectionService.Get(acnli);
                this.uxRadComboBox_EmailCustomNotifications.DataSource = acnlic;
                this.uxRadComboBox_PagerCustomNotifications.DataSource = acnlic;

                this.uxRadComboBox_EmailCustomNotifications.DataBind();
                this.uxRadComboBox_PagerCustomNotifications.DataBind();

                // create a new group; when the alert is saved, it is copied to
                // all the appropriate support reps
                SupportRepresentativesToPushTo = new SupportRepresentativeCollection();
                foreach (Alert childAlert in CurrentAlert.Children)
                {
                    // Each existing child alert adds its assignee as a stub rep built from the
                    // identifier. The restrictions grid then shows who already has a copy, and
                    // Save keeps those copies unless the rep is removed.
                    SupportRepresentativesToPushTo.Add(new SupportRepresentative(childAlert.Assignee.Identifier));
                }

                // Groups always start empty, because child alerts record only their assignee and
                // not the group they came from.
                GroupsToPushTo = new GroupCollection();

                this.uxQueryPicker_Manager.ShowManagerLinks = false;

                // The comparison list is built on the first request only; the combo keeps its
                // items across postbacks.
                uxRadComboBox_ComparisonTypes.Items.Add(new RadComboBoxItem("Equal to", AlertComparison.Equal.ToString()));
                uxRadComboBox_ComparisonTypes.Items.Add(new RadComboBoxItem("Less Than", AlertComparison.LessThan.ToString()));
                uxRadComboBox_ComparisonTypes.Items.Add(new RadComboBoxItem("Greater Than", AlertComparison.GreaterThan.ToString()));
                uxRadComboBox_ComparisonTypes.Items.Add(new RadComboBoxItem("Less Than or Equal to", AlertComparison.LessThanOrEqual.ToString()));
                uxRadComboBox_ComparisonTypes.Items.Add(new RadComboBoxItem("Greater Than or Equal to", AlertComparison.GreaterThanOrEqual.ToString()));

                // When opened from a query chart, the form is filled from that chart through the
                // chart picker. An AlertId is then ignored for filling the fields, although
                // CurrentAlert still decides permissions and whether Save inserts or updates.
                if (!string.IsNullOrEmpty(Request.QueryString["QueryChartId"]))
                {
                    // populate fields from the query chart
                    this.uxChartPicker.SelectedChart = Request.QueryString["QueryChartId"];
                    this.uxChartPicker.SetSelectedQueryChart();
                }
                else if (!string.IsNullOrEmpty(Request.QueryString["AlertId"]))
                {
                    // populate the fields from the existing alert
                    {
                        uxTextBox_AlertTitle.Text = CurrentAlert.Title;
                        uxTextBox_Threshold.Text = CurrentAlert.Threshold.ToString();
                        // The reinstatement interval is stored in minutes and split into hours and
                        // minutes for display. For example, 135 gives 135 / 60 = 2 hours and 135 %
                        // 60 = 15 minutes; a stored 0 shows 24 hours and 0 minutes instead.
                        uxTextBox_TimeWorkedHr.Text = (CurrentAlert.ReinstatementInterval == 0 ? 24 : CurrentAlert.ReinstatementInterval / 60).ToString();
                        uxTextBox_TimeWorkedMin.Text = (CurrentAlert.ReinstatementInterval == 0 ? 0 : CurrentAlert.ReinstatementInterval % 60).ToString();
                        this.uxRadComboBox_ComparisonTypes.ClearSelection();
                        // FindItemByValue returns null when no item has that value; the selection
                        // then stays cleared and Save reads whatever the rep picks.
                        RadComboBoxItem comparisonItem = this.uxRadComboBox_ComparisonTypes.Items.FindItemByValue(((int)CurrentAlert.AlertComparison).ToString());
                        if (comparisonItem != null)
                        {
                            comparisonItem.Selected = true;
                        }
                        RadComboBoxItem customEmailNotification = this.uxRadComboBox_EmailCustomNotifications.Items.FindItemByValue(CurrentAlert.EmailCustomNotification.Identifier.ToString());
                        if (customEmailNotification != null)
                        {
                            customEmailNotification.Selected = true;
                        }
                        RadComboBoxItem customPagerNotification = this.uxRadComboBox_PagerCustomNotifications.Items.FindItemByValue(CurrentAlert.PagerCustomNotification.Identifier.ToString());
                        if (customPagerNotification != null)
                        {
                            customPagerNotification.Selected = true;
                        }
                        this.uxRadioButtonList_AlertViaDashboard.ClearSelection();
                        // Index 0 stands for "on". Save reads a selected value of 0 as enabled, so
                        // the order of items in these lists must not change.
                        this.uxRadioButtonList_AlertViaDashboard.SelectedIndex = (CurrentAlert.AlertViaDashboard ? 0 : 1);
                        this.uxRadioButtonList_AlertViaEmail.ClearSelection();
                        this.uxRadioButtonList_AlertViaEmail.SelectedIndex = (CurrentAlert.AlertViaEmail ? 0 : 1);
                        this.uxRadioButtonList_AlertViaPager.ClearSelection();
                        this.uxRadioButtonList_AlertViaPager.SelectedIndex = (CurrentAlert.AlertViaPager ? 0 : 1);
                        // The tree lookups that follow expect the tree to hold the column nodes of
                        // this alert's query.
                        this.uxQueryPicker_Manager.SetSelectedQuery(CurrentAlert.Query.Identifier.ToString());
                        this.uxRadTreeView_AlertConfig.ClearSelectedNodes();

                        // check the current alert's field in the AlertDesigner's grouping tree, and expand it
                        RadTreeNode alertSelectedNode = this.uxRadTreeView_AlertConfig.FindNodeByValue(string.Format("{0}:{1}:{2}", CurrentAlert.CountColumn, CurrentAlert.SortExpression, (((int)CurrentAlert.DatePart) == -1 ? -1 : 2)));

                        // When the alert's column key is not in the tree but the alert is a total
                        // alert or its column exists, the form is hidden and the notification bar
                        // shown. Loading then stops before any count is drawn.
                        if (alertSelectedNode == null)
                        {
                            if (CurrentAlert.IsTotalAlert || this.CurrentAlert.ColumnExists)
                            {
                                // the alert's field could not be found in the tree
                                this.uxDiv_Wrapper.Visible = false;
                                this.uxDiv_NotificationBar.Visible = true;
                                return;
                            }
                        }

                        if (alertSelectedNode != null)
                        {
                            alertSelectedNode.Selected = true;
                            alertSelectedNode.Expanded = true;

                            // if it's a date node...
                            if (CurrentAlert.DatePart != DatePart.Null)
                            {
                                // For a date alert, the Day/Month/Year children are rebuilt here
                                // because a fresh tree holds no children until its column is
                                // clicked. They are cleared first so a repeated fill cannot
                                // duplicate them.
                                alertSelectedNode.Nodes.Clear();
                                alertSelectedNode.Nodes.Add(new RadTreeNode("Day", DatePart.Day.ToString()));

                                alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].Category = "DatePart";
                                alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].AllowEdit = false;
                                alertSelectedNode.Nodes.Add(new RadTreeNode("Month", DatePart.Month.ToString()));

                                alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].Category = "DatePart";
                                alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].AllowEdit = false;
                                alertSelectedNode.Nodes.Add(new RadTreeNode("Year", DatePart.Year.ToString()));

                                alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].Category = "DatePart";
                                alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].AllowEdit = false;
                                // Collapsing everything and then expanding only the path to this
                                // node leaves just the alert's column open.
                                this.uxRadTreeView_AlertConfig.CollapseAllNodes();
                                alertSelectedNode.ExpandParentNodes();
                                alertSelectedNode.Expanded = true;
                                // Selects the child whose value matches the alert's DatePart, so
                                // the tree's SelectedNode becomes a DatePart node. That in turn
                                // makes the edit node added below a "CustomDate" node.
                                alertSelectedNode.Nodes.FindNodeByValue(((int)CurrentAlert.DatePart).ToString()).Selected = true;
                            }
                        }

                        // expand the node that is chosen for the alert
                        string categoryString = string.Empty;
                        // Asks for the distinct gauge values of the alert's column, scoped to the
                        // current rep; date alerts group by the stored DatePart. The category
                        // records which parse path DrawSeries and Save must take for the child
                        // nodes.
                        DataSet ds;
                        if (CurrentAlert.DatePart == DatePart.Null)
                        {
                            ds = QueryResultsService.GetGaugeRows(CurrentAlert.Query, CurrentAlert.CountColumn, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                            categoryString = "GaugeNode";
                        }
                        else
                        {
                            ds = QueryResultsService.GetGaugeRows(CurrentAlert.Query, CurrentAlert.CountColumn, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), CurrentAlert.DatePart);
                            categoryString = "GaugeDateNode";
                        }
                        // Each result row becomes a read-only child whose text and value are both
                        // the GAUGE_VALUE string. The children hang under whatever node is
                        // selected at this point: the column node, or its date-part child for date
                        // alerts.
                        if (DataAccessHelper.DataSetContainsRows(ds))
                        {
                            Func<DataRow, RadTreeNode> selector =
                                row => new RadTreeNode()
                                {
                                    Text = row.Field<string>("GAUGE_VALUE"),
                                    Value = row.Field<string>("GAUGE_VALUE"),
                                    Category = categoryString,
                                    AllowEdit = false
                                };

                            EnumerableRowCollection<RadTreeNode> query =
                                from DataRow row in ds.Tables[0].AsEnumerable()
                                select selector(row);

                            this.uxRadTreeView_AlertConfig.SelectedNode.Nodes.AddRange(query.Cast<RadTreeNode>());

                            // add a node for editing
                            RadTreeNode editNode = new RadTreeNode(string.Format("Add unlisted {0}", this.uxRadTreeView_AlertConfig.SelectedNode.Text), "Custom");
                            editNode.Category = this.uxRadTreeView_AlertConfig.SelectedNode.Category == "DatePart" ? "CustomDate" : "Custom";
                            editNode.AllowEdit = true;
                            this.uxRadTreeView_AlertConfig.SelectedNode.Nodes.Add(editNode);
                            this.uxRadTreeView_AlertConfig.CollapseAllNodes();
                            this.uxRadTreeView_AlertConfig.SelectedNode.ExpandParentNodes();
                            this.uxRadTreeView_AlertConfig.SelectedNode.Expanded = true;
                        }
                        // An alert whose ColumnValue matches a listed gauge value selects that
                        // node directly.
                        RadTreeNode selectedNode = this.uxRadTreeView_AlertConfig.FindNodeByValue(CurrentAlert.ColumnValue);
                        if (selectedNode != null)
                        {
                            // if the node exists, select it
                            selectedNode.Selected = true;
                        }
                        else if (CurrentAlert.ColumnExists)
                        {
                            // otherwise, make it a custom node if it's not total and
                            // it exists
                            RadTreeNode customNode = this.uxRadTreeView_AlertConfig.FindNodeByValue("Custom");
                            if (customNode != null)
                            {
                                customNode.Text = string.Format("{0} (Custom)", CurrentAlert.ColumnValue);
                                customNode.Value = CurrentAlert.ColumnValue;
                                customNode.Selected = true;
                            }
                        }

                        // Shows the current count for the restored selection.
                        this.DrawSeries();
                    }
                }
                else
                {
                    // With neither a chart nor an existing alert to restore, the count label is
                    // drawn from whatever query and node are already selected, or cleared by
                    // DrawSeries when none is chosen.
                    this.DrawSeries();
                }
            }

            // Save As is offered only for stored alerts, because it creates a new alert from the
            // form while leaving the loaded one as it is.
            uxButton_SaveAs.Visible = !CurrentAlert.IsNew;

            SetDeleteButton();
        }

        /// <summary>
        /// Shows Delete for a stored alert when the current rep either authored it as a private
        /// alert and holds the private-delete role, or the alert is shared and the rep holds the
        /// shared-delete role. uxButton_Delete_Click checks the same rule again at click time.
        /// </summary>
        private void SetDeleteButton()
        {
            uxButton_Delete.Visible = !CurrentAlert.IsNew &&
                (
                (CurrentAlert.Author == CurrentRepProxyService.SupportRepresentative && !CurrentAlert.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Delete_Private))
                ||
                (CurrentAlert.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Delete_Shared))
                );
        }

        /// <summary>
        /// Handles the SelectedValueChanged event of the chart tree view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Telerik.Web.UI.RadTreeNodeEventArgs" /> instance containing the event data.</param>
        protected void uxChartPicker_SelectedValueChanged(object sender, RadTreeNodeEventArgs e)
        {
            // Loads the chosen chart with its query and access details. Only the query, count
            // column, order-by column, date part and gauge fields are used below.
            QueryChartLoadSpan chartLs = new QueryChartLoadSpan(true);
            chartLs.Query.Load = true;
            chartLs.Query.ViewName.Load = true;
            chartLs.Query.Query.Load = true;
            chartLs.GroupsWithAccess.Name.Load = true;
            chartLs.SupportRepresentativesWithAccess.DisplayName.Load = true;
            chartLs.Author.Load = true;
            chartLs.MeFilterColumn.Load = true;
            QueryChart chart = QueryChartService.Get(Int32.Parse(e.Node.Value), chartLs);
            
            // Switches the query to the chart's query and clears the tree selection before looking
            // up the chart's column key.
            this.uxQueryPicker_Manager.SetSelectedQuery(chart.Query.Identifier.ToString());
            this.uxRadTreeView_AlertConfig.ClearSelectedNodes();

            // check the current alert's field in the AlertDesigner's grouping tree, and expand it
            RadTreeNode alertSelectedNode = this.uxRadTreeView_AlertConfig.FindNodeByValue(
                string.Format("{0}:{1}:{2}", chart.CountColumn, chart.OrderByColumn, (((int)chart.DatePart) == -1 ? -1 : 2)));

            if (alertSelectedNode != null)
            {
                alertSelectedNode.Selected = true;
                alertSelectedNode.Expanded = true;

                // if it's a date node...
                if (chart.DatePart != DatePart.Null)
                {
                    // Adds fresh Day/Month/Year children and selects the one matching the chart's
                    // DatePart, so the tree's SelectedNode becomes that date-part child.
                    alertSelectedNode.Nodes.Clear();
                    alertSelectedNode.Nodes.Add(new RadTreeNode("Day", DatePart.Day.ToString()));

                    alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].Category = "DatePart";
                    alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].AllowEdit = false;
                    alertSelectedNode.Nodes.Add(new RadTreeNode("Month", DatePart.Month.ToString()));

                    alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].Category = "DatePart";
                    alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].AllowEdit = false;
                    alertSelectedNode.Nodes.Add(new RadTreeNode("Year", DatePart.Year.ToString()));

                    alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].Category = "DatePart";
                    alertSelectedNode.Nodes[alertSelectedNode.Nodes.Count - 1].AllowEdit = false;
                    this.uxRadTreeView_AlertConfig.CollapseAllNodes();
                    alertSelectedNode.ExpandParentNodes();
                    alertSelectedNode.Expanded = true;
                    alertSelectedNode.Nodes.FindNodeByValue(((int)chart.DatePart).ToString()).Selected = true;
                }
            }

            // expand the node that is chosen for the alert
            string categoryString = string.Empty;
            DataSet ds;
            // Fetches gauge values for the chart's count column, grouped by the chart's date part
            // when it has one, scoped to the current rep.
            if (chart.DatePart == DatePart.Null)
            {
                ds = QueryResultsService.GetGaugeRows(chart.Query, chart.CountColumn, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                categoryString = "GaugeNode";
            }
            else
            {
                ds = QueryResultsService.GetGaugeRows(chart.Query, chart.CountColumn, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), chart.DatePart);
                categoryString = "GaugeDateNode";
            }
            {
                // Unlike the Page_Load fill, this checks that a node is selected, so a chart whose
                // column key is missing from the tree adds no value nodes.
                if (DataAccessHelper.DataSetContainsRows(ds) && this.uxRadTreeView_AlertConfig.SelectedNode != null)
                {
                    Func<DataRow, RadTreeNode> selector =
                        row => new RadTreeNode()
                        {
                            Text = row.Field<string>("GAUGE_VALUE"),
                            Value = row.Field<string>("GAUGE_VALUE"),
                            Category = categoryString,
                            AllowEdit = false
                        };

                    EnumerableRowCollection<RadTreeNode> query =
                        from DataRow row in ds.Tables[0].AsEnumerable()
                        select selector(row);

                    this.uxRadTreeView_AlertConfig.SelectedNode.Nodes.AddRange(query.Cast<RadTreeNode>());
                    
                    // add a node for editing
                    RadTreeNode editNode = new RadTreeNode(string.Format("Add unlisted {0}", this.uxRadTreeView_AlertConfig.SelectedNode.Text), "Custom");
                    // Under a date-part node the edit node becomes "CustomDate"; under a plain
                    // column node it becomes "Custom".
                    editNode.Category = this.uxRadTreeView_AlertConfig.SelectedNode.Category == "DatePart" ? "CustomDate" : "Custom";
                    editNode.AllowEdit = true;
                    this.uxRadTreeView_AlertConfig.SelectedNode.Nodes.Add(editNode);
                    this.uxRadTreeView_AlertConfig.CollapseAllNodes();
                    this.uxRadTreeView_AlertConfig.SelectedNode.ExpandParentNodes();
                    this.uxRadTreeView_AlertConfig.SelectedNode.Expanded = true;
                }
            }

            // Only gauge-type charts pick a value. A total gauge looks for the "Total" node, and
            // any other gauge looks for its gauge column value among the nodes just added.
            if (!chart.IsChart)
            {
                // expand the gauge value

                RadTreeNode gaugeValueNode = this.uxRadTreeView_AlertConfig.FindNodeByValue(chart.IsTotalGauge ? "Total" : chart.GaugeColumn);
                if (gaugeValueNode != null)
                {
                    // if the node exists, select it
                    gaugeValueNode.Selected = true;
                }
                else if (chart.ColumnExists)
                {
                    // otherwise, make it a custom node if it's not total and
                    // it exists
                    RadTreeNode customNode = this.uxRadTreeView_AlertConfig.FindNodeByValue("Custom");
                    if (customNode != null)
                    {
                        customNode.Text = string.Format("{0} (Custom)", chart.GaugeColumn);
                        customNode.Value = chart.GaugeColumn;
                        customNode.Selected = true;
                    }
                }
            }

            this.DrawSeries();
        }

        /// <summary>
        /// Fetches the current count for the selection and shows it in
        /// uxLabel_CurrentValue_Display. Most handlers end with this call so the label follows
        /// every change of query, node or panel.
        /// </summary>
        private void DrawSeries()
        {
            // check for errors
            if (this.uxQueryPicker_Manager.SelectedQuery == string.Empty ||
                this.uxRadTreeView_AlertConfig.SelectedNode == null ||
                this.uxRadTreeView_AlertConfig.SelectedNode.Category == "DateColumn" ||
                this.uxRadTreeView_AlertConfig.SelectedNode.Category == "DatePart"
                || this.uxRadTreeView_AlertConfig.SelectedNode.Category == "Column"
                )
            {
                this.uxLabel_CurrentValue_Display.Text = string.Empty;
                return;
            }

            // get the query to pull a count
            QueryLoadSpan ql = new QueryLoadSpan()
                                    {
                                        ViewName = { Load = true },
                                        Query = { Load = true },
                                        Module = { Load = true }
                                    };

            // Loads the selected query with its view name, query definition and module, which
            // DrawGroupSeries passes on to the count service.
            Query querySeries = QueryService.Get(Int32.Parse(this.uxQueryPicker_Manager.SelectedQuery), ql);

            // parse columnName and DetailDataKeyColumn out of the selected node
            string[] series = null;
            DatePart detailMemberPart = DatePart.Null;

            if (this.uxRadTreeView_AlertConfig.SelectedNode.Category == "DatePart")
            {
                // parse as a date
                detailMemberPart = (DatePart)Int32.Parse(this.uxRadTreeView_AlertConfig.SelectedValue);
                series = this.uxRadTreeView_AlertConfig.SelectedNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else if (this.uxRadTreeView_AlertConfig.SelectedNode.Category == "GaugeNode" ||
                this.uxRadTreeView_AlertConfig.SelectedNode.Category == "Custom")
            {
                series = this.uxRadTreeView_AlertConfig.SelectedNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else if (this.uxRadTreeView_AlertConfig.SelectedNode.Category == "GaugeDateNode" ||
                this.uxRadTreeView_AlertConfig.SelectedNode.Category == "CustomDate")
            {
                // parse as a date
                detailMemberPart = (DatePart)Int32.Parse(this.uxRadTreeView_AlertConfig.SelectedNode.ParentNode.Value);
                series = this.uxRadTreeView_AlertConfig.SelectedNode.ParentNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else
            {
                // parse as a column
                series = this.uxRadTreeView_AlertConfig.SelectedNode.Value.Split(":".ToCharArray());
            }

            // Only series[0], the column alias, is used. DrawGroupSeries works out the date part
            // again from the tree itself.
            this.DrawGroupSeries((string)querySeries.Module, series[0], querySeries);
        }

        /// <summary>
        /// Counts the rows of the query whose column equals the selected value, or all rows for a
        /// total alert. The count is shown as "&lt;count&gt; &lt;module&gt;", for example "42"
        /// followed by the query's module text.
        /// </summary>
        private void DrawGroupSeries(string seriesName, string columnName, Query query)
        {

            DatePart detailMemberPart = DatePart.Null;
            if (uxRadTreeView_AlertConfig.SelectedNode != null)
            {
                // Only values under a date part have a DatePart to apply, and it is read from the
                // parent node's value.
                if (this.uxRadTreeView_AlertConfig.SelectedNode.Category == "GaugeDateNode" ||
                    this.uxRadTreeView_AlertConfig.SelectedNode.Category == "CustomDate")
                {
                    detailMemberPart = (DatePart)Int32.Parse(this.uxRadTreeView_AlertConfig.SelectedNode.ParentNode.Value);
                }
            }
    
            DataSet ds = null;
            if (detailMemberPart == DatePart.Null)
            {
                // In the non-date call, single quotes in the selected value are doubled, so
                // "O'Brien" is passed as "O''Brien"; the date call passes the value as it stands.
                ds = QueryResultsService.GetGaugeCount(query, columnName,
                    uxRadTreeView_AlertConfig.SelectedValue.Replace("'", "''"),
                    new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier),
                    this.IsTotalAlert);
            }
            else
            {
                ds = QueryResultsService.GetGaugeCount(query, columnName,
                    this.uxRadTreeView_AlertConfig.SelectedValue,
                    new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier),
                    detailMemberPart,
                    this.IsTotalAlert);
            }

            // The service's first table is expected to have a COUNT column on its first row,
            // holding an int.
            int seriesCount = (int)ds.Tables[0].Rows[0]["COUNT"];

            uxLabel_CurrentValue_Display.Text = string.Format("{0} {1}", seriesCount.ToString(), query.Module);
        }

        private void DrawDemoSeries()
        {
            uxLabel_CurrentValue_Display.Text = string.Empty;
        }

        /// <summary>
        /// An empty box counts as 0 and any other text must be an integer, for example "" gives 0
        /// and "15" gives 15. Non-numeric text makes int.Parse throw.
        /// </summary>
        private static int ParseInterval(string text)
        {
            return text == string.Empty ? 0 : int.Parse(text);
        }

        /// <summary>
        /// A shared postback handler for controls whose only job is to refresh the current count.
        /// </summary>
        protected void RedrawSeries(object sender, EventArgs e)
        {
            this.DrawSeries();
        }

        protected void uxQueryPicker_Manager_SelectedValueChanged(object sender, RadTreeNodeEventArgs e)
        {
            // Loading the query definition alone is enough here, because only its columns are read
            // to rebuild the tree.
            QueryLoadSpan ql = new QueryLoadSpan()
            {
                Query = { Load = true }
            };

            Query queryToLoad = QueryService.Get(Int32.Parse(e.Node.Value), ql);

            // clear the tree view
            this.uxRadTreeView_AlertConfig.Nodes.Clear();

            // Only columns that are shown (DisplayOrder > 0) or grouped (CategorizationLevel > 0)
            // become tree nodes, because only those can be counted or grouped on.
            foreach (QueryColumn qc in queryToLoad.QueryDefinition.Columns)
            {
                if (qc.DisplayOrder > 0 || qc.CategorizationLevel > 0)
                {
                    // skip columns formatted as date and time
                    if (qc.DateFormat != QueryColumn.DateColumnFormat.DateTime && qc.DateFormat != QueryColumn.DateColumnFormat.DateTime)
                    {
                        // for group by columns, if the GroupByDatePart is not empty, show that
                        // if it is empty, show the caption rather than the alias
                        QueryFilter.FilterTypes displayFilterType = qc.FilterType == QueryFilter.FilterTypes.Date ? QueryFilter.FilterTypes.Date : QueryFilter.FilterTypes.None;
                        // The sort part of the key falls back to the alias when the column has no
                        // sort expression, so a column "Priority" with no sort gets the key
                        // "Priority:Priority:n". Page_Load and the chart handler must build keys
                        // the same way to find these nodes again.
                        string orderByString = string.IsNullOrEmpty(qc.SortExpression) ? (qc.ColumnAlias) : (qc.SortExpression);
                        this.uxRadTreeView_AlertConfig.Nodes.Add(new RadTreeNode(qc.Caption, string.Format("{0}:{1}:{2}", qc.ColumnAlias, orderByString, ((int)displayFilterType)))
                        {
                            AllowEdit = false
                        });

                        // Date-filtered columns get "DateColumn", so a click offers
                        // Day/Month/Year; other columns get "Column", so a click lists their
                        // values.
                        this.uxRadTreeView_AlertConfig.Nodes[this.uxRadTreeView_AlertConfig.Nodes.Count - 1].Category = qc.FilterType == QueryFilter.FilterTypes.Date ? "DateColumn" : "Column";
                    }
                }
            }

            // add a node for total if it does not yet exist
            if (this.uxRadTreeView_AlertConfig.Nodes.FindNodeByValue(string.Format("{0}:{1}:{2}", string.Empty, string.Empty, DatePart.Null)) == null)
            {
                // The Total node carries empty alias and sort parts and category "Total", which is
                // what IsTotalAlert checks; Save stores an empty CountColumn for it.
                RadTreeNode newNode = new RadTreeNode("Total", string.Format("{0}:{1}:{2}", string.Empty, string.Empty, DatePart.Null));
                newNode.Category = "Total";
                newNode.AllowEdit = false;
                this.uxRadTreeView_AlertConfig.Nodes.Add(newNode);
            }

            // reset the selected chart
            this.uxChartPicker.ClearSelectedQueryChart();

            this.DrawSeries();            
        }

        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            // Updates the loaded alert, or inserts it when the page was opened without an AlertId.
            this.Save(false);
        }

        protected void uxButton_SaveAs_Click(object sender, EventArgs e)
        {
            // Writes the form into a brand-new alert, leaving the loaded one as it is.
            this.Save(true);
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        protected void Save(bool saveAs)
        {
            // Each check below shows a client-side message, redraws the count so the label is not
            // left blank after the postback, and returns without saving. The checks run in order,
            // so only the first failing rule is reported.
            if (uxTextBox_AlertTitle.Text == string.Empty)
            {
                ScriptManager.RegisterClientScriptBlock(
                    this.Page,
                    this.GetType(),
                    "nameRequired",
                    "alert('A title is required.');",
                    true);

                this.DrawSeries();
                return;
            }

            if (uxRadTreeView_AlertConfig.SelectedNode == null)
            {
                ScriptManager.RegisterClientScriptBlock(
                    this.Page,
                    this.GetType(),
                    "alertValueRequired",
                    "alert('A value to monitor is required.');",
                    true);

                this.DrawSeries();
                return;
            }

            // A date column needs a Day, Month or Year choice and then a value beneath it before
            // it can be monitored.
            if (this.uxRadTreeView_AlertConfig.SelectedNode.Category == "DateColumn")
            {
                ScriptManager.RegisterClientScriptBlock(
                    this.Page,
                    this.GetType(),
                    "datePartRequired",
                    "alert('A date part to monitor is required.');",
                    true);

                this.DrawSeries();
                return;
            }

            // Only a listed value, a custom value (plain or under a date part) or the Total node
            // can be saved. Column and date-part nodes are intermediate levels.
            if (this.uxRadTreeView_AlertConfig.SelectedNode.Category != "GaugeNode"
                && this.uxRadTreeView_AlertConfig.SelectedNode.Category != "GaugeDateNode"
                && this.uxRadTreeView_AlertConfig.SelectedNode.Category != "Custom"
                && this.uxRadTreeView_AlertConfig.SelectedNode.Category != "CustomDate"
                && this.uxRadTreeView_AlertConfig.SelectedNode.Category != "Total")
            {
                ScriptManager.RegisterClientScriptBlock(
                    this.Page,
                    this.GetType(),
                    "secondAlertValueRequired",
                    "alert('A value to monitor is required.');",
                    true);

                this.DrawSeries();
                return;
            }

            {
                // A radio value of 1 means "off", so an alert with all three delivery channels off
                // is refused.
                if (int.Parse(this.uxRadioButtonList_AlertViaDashboard.SelectedValue) == 1
                    && int.Parse(this.uxRadioButtonList_AlertViaEmail.SelectedValue) == 1
                    && int.Parse(this.uxRadioButtonList_AlertViaPager.SelectedValue) == 1)
                {
                    ScriptManager.RegisterClientScriptBlock(
                        this.Page,
                        this.GetType(),
                        "alertMethodRequired",
                        "alert('A method to alert by is required.');",
                        true);

                    this.DrawSeries();
                    return;
                }
            }

            // The threshold check comes after the delivery check, so a rep who leaves both blank
            // is told about the channels first.
            if (this.uxTextBox_Threshold.Text == string.Empty)
            {
                ScriptManager.RegisterClientScriptBlock(
                        this.Page,
                        this.GetType(),
                        "thresholdRequired",
                        "alert('A threshold is required.');",
                        true);

                this.DrawSeries();
                return;
            }

            // Both boxes empty is refused, but one empty box is read as 0 by ParseInterval in the
            // next check.
            if (this.uxTextBox_TimeWorkedHr.Text == string.Empty
                && this.uxTextBox_TimeWorkedMin.Text == string.Empty)
            {
                ScriptManager.RegisterClientScriptBlock(
                        this.Page,
                        this.GetType(),
                        "reinstatementIntervalRequired",
                        "alert('A reinstatement interval is required.');",
                        true);

                this.DrawSeries();
                return;
            }

            // The total interval must be at least one minute. "0" hours and "0" minutes is
            // refused, while "0" and "5" is accepted as 5 minutes.
            if (ParseInterval(this.uxTextBox_TimeWorkedHr.Text) < 1
                && ParseInterval(this.uxTextBox_TimeWorkedMin.Text) < 1)
            {
                ScriptManager.RegisterClientScriptBlock(
                        this.Page,
                        this.GetType(),
                        "largerReinstatementIntervalRequired",
                        "alert('A reinstatement interval of at least one minute is required.');",
                        true);

                this.DrawSeries();
                return;
            }

            // finally, parse the selected value for its constituent parts
            string[] nodeValue = null;
            // Finds the column key the same way DrawSeries does: on the parent for a direct value,
            // on the grandparent for a value under a date part, and on the node itself for Total.
            if (uxRadTreeView_AlertConfig.SelectedNode.Category == "DatePart" ||
                uxRadTreeView_AlertConfig.SelectedNode.Category == "GaugeNode" ||
                uxRadTreeView_AlertConfig.SelectedNode.Category == "Custom")
            {
                nodeValue = this.uxRadTreeView_AlertConfig.SelectedNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else if (uxRadTreeView_AlertConfig.SelectedNode.Category == "GaugeDateNode" ||
                uxRadTreeView_AlertConfig.SelectedNode.Category == "CustomDate")
            {
                nodeValue = this.uxRadTreeView_AlertConfig.SelectedNode.ParentNode.ParentNode.Value.Split(":".ToCharArray());
            }
            else
            {
                nodeValue = this.uxRadTreeView_AlertConfig.SelectedNode.Value.Split(":".ToCharArray());
            }

            // make sure to load the Module for our EntityList
            QueryLoadSpan ql = new QueryLoadSpan()
                                { Module = { Load = true} };
            
            // The query is reloaded with its module only to get its identifier; the alert then
            // stores a stub Query built from that identifier.
            Query alertQuery = QueryService.Get(Int32.Parse(this.uxQueryPicker_Manager.SelectedQuery), ql);

            // Captured before Save As swaps in a new alert. The child clean-up below needs to know
            // whether the original alert already existed.
            bool isNew = this.CurrentAlert.IsNew;

            if (saveAs)
            {
                this.CurrentAlert = new Alert();
            }

            // New alerts, including Save As copies, are authored by and assigned to the current
            // rep. Their children are marked for loading so the Children lookups below have a
            // collection to search.
            if (CurrentAlert.IsNew)
            {
                this.CurrentAlert.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                this.CurrentAlert.Assignee = new SupportRepresentative(CurrentAlert.Author.Identifier);

                this.CurrentAlert.LoadSpan.Children.Load = true;
            }

            // A total alert stores an empty CountColumn; any other alert stores the column alias
            // from the key.
            this.CurrentAlert.CountColumn = this.IsTotalAlert ? string.Empty : nodeValue[0];
            this.CurrentAlert.Query = new Query(alertQuery.Identifier);
            this.CurrentAlert.Title = this.uxTextBox_AlertTitle.Text;
            this.CurrentAlert.Threshold = this.Threshold;
            // Hours and minutes are recombined into minutes, so "2" and "15" become 2 * 60 + 15 =
            // 135. Page_Load splits the stored value back the same way.
            this.CurrentAlert.ReinstatementInterval = ParseInterval(this.uxTextBox_TimeWorkedHr.Text) * 60 + ParseInterval(this.uxTextBox_TimeWorkedMin.Text);

            // For a listed or custom value this is the value text itself; for the Total node it is
            // the Total key.
            this.CurrentAlert.ColumnValue = this.uxRadTreeView_AlertConfig.SelectedValue;
            // A selected value of 0 means the channel is on, matching the index 0 that Page_Load
            // selects for enabled channels.
            this.CurrentAlert.AlertViaDashboard = int.Parse(this.uxRadioButtonList_AlertViaDashboard.SelectedValue) == 0;
            this.CurrentAlert.AlertViaEmail = int.Parse(this.uxRadioButtonList_AlertViaEmail.SelectedValue) == 0;
            this.CurrentAlert.AlertViaPager = int.Parse(this.uxRadioButtonList_AlertViaPager.SelectedValue) == 0;
            this.CurrentAlert.AlertComparison = (AlertComparison)Int32.Parse(this.uxRadComboBox_ComparisonTypes.SelectedValue);
            this.CurrentAlert.EmailCustomNotification = new AlertCustomNotification(Int32.Parse(this.uxRadComboBox_EmailCustomNotifications.SelectedValue));
            this.CurrentAlert.PagerCustomNotification = new AlertCustomNotification(Int32.Parse(this.uxRadComboBox_PagerCustomNotifications.SelectedValue));
            this.CurrentAlert.IsTotalAlert = this.IsTotalAlert;
            
            if (this.uxRadTreeView_AlertConfig.SelectedNode.Category == "DatePart")
            {
                this.CurrentAlert.DatePart = (DatePart)Int32.Parse(this.uxRadTreeView_AlertConfig.SelectedValue);
            }
            else if (this.uxRadTreeView_AlertConfig.SelectedNode.Category == "GaugeDateNode" ||
               this.uxRadTreeView_AlertConfig.SelectedNode.Category == "CustomDate")
            {
                this.CurrentAlert.DatePart = (DatePart)Int32.Parse(this.uxRadTreeView_AlertConfig.SelectedNode.ParentNode.Value);
            }
            else
            {
                this.CurrentAlert.DatePart = DatePart.Null;
            }

            try
            {
                // The parent alert is saved first so the copies below are made from the stored
                // alert.
                AlertService.Save(CurrentAlert);

                // Starts the list of copy recipients from the session reps, leaving out the
                // author, who already owns the parent alert.
                SupportRepresentativeCollection newList = new SupportRepresentativeCollection();
                foreach (SupportRepresentative supportRepToAddAlertTo in SupportRepresentativesToPushTo)
                {
                    if (supportRepToAddAlertTo != this.CurrentAlert.Author)
                    {
                        newList.Add(supportRepToAddAlertTo);
                    }
                }

                // Each group is reloaded with its members. Members who are not the author and not
                // already listed are added, so a rep named directly and also through a group gets
                // one copy.
                GroupLoadSpan ls;
                foreach (Group group in this.GroupsToPushTo)
                {
                    ls = new GroupLoadSpan();
                    ls.SupportRepMembers.Load = true;
                    Group groupToAlertFrom = GroupService.Get(group.Identifier, ls);
                    foreach (SupportRepresentative rep in groupToAlertFrom.SupportRepMembers)
                    {
                        if (rep != this.CurrentAlert.Author && !newList.Contains(rep))
                        {
                            newList.Add(rep);
                        }
                    }

                }

                AlertCollection newChildrenList = new AlertCollection();

                // make a copy of the Alert for every rep in the list
                foreach (SupportRepresentative supportRep in newList)
                {
                    //make sure it's not already assigned to someone else
                    Alert existingChild = CurrentAlert.Children.Find(alertDelegate => alertDelegate.Assignee.Identifier == supportRep.Identifier);

                    Alert newChild = AlertService.Copy(CurrentAlert, supportRep, existingChild == null ? 0 : existingChild.Identifier);
                    AlertService.Save(newChild);

                    // Records each saved copy as a stub built from its identifier. The clean-up
                    // below checks against this list.
                    newChildrenList.Add(new Alert(newChild.Identifier));
                }
                
                // re-write all child alerts
                if (!isNew && !saveAs)
                {
                    {
                        foreach (Alert childAlert in CurrentAlert.Children)
                        {
                            if (!newChildrenList.Contains(childAlert))
                            {
                                AlertService.Delete(childAlert);
                            }
                        }
                    }
                }
            }
            catch (DuplicateEntryException de)
            {
                // The exception's Title and Assignee are passed through JavaScriptStringEncode
                // before going into the script, so quotes in them cannot break the message. The
                // return keeps the rep on the page.
                ScriptManager.RegisterClientScriptBlock(
                    this.Page,
                    this.GetType(),
                    "duplicateEntryJS",
                    "alert('An alert with the title \"" + System.Web.HttpUtility.JavaScriptStringEncode(de.Parameters["Title"]) + "\" for " + System.Web.HttpUtility.JavaScriptStringEncode(de.Parameters["Assignee"]) + " already exists.')",
                    true);
                return;
            }

            // refresh the parent if this was from a chart
            if (!string.IsNullOrEmpty(Page.Request.QueryString["QueryId"]) || !string.IsNullOrEmpty(Page.Request.QueryString["QueryChartId"]))
            {
                ScriptManager.RegisterStartupScript(
                    this.Page,
                    this.GetType(),
                    "refreshParent",
                    "refreshParent();",
                    true);
            }
            else
            {
                // redirect to the AlertManager
                Response.Redirect("~/Desktop/TabbedPages/Alerts/AlertManager.aspx");
            }
        }

        /// <summary>
        /// Handles the Click event of the uxButton_Delete control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {
            // deleted becomes true only after AlertService.Delete returns. The finally block runs
            // even when Delete throws, and in that case it registers the permission message while
            // the exception continues upward.
            bool deleted = false;
            try
            {
                // The same rule as SetDeleteButton is checked again here, so a click posted
                // without the right role deletes nothing.
                if ((CurrentAlert.Author == CurrentRepProxyService.SupportRepresentative && !CurrentAlert.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Delete_Private)) ||
                    (CurrentAlert.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Delete_Shared)))
                {
                    // Deletes through a stub alert that carries only the identifier.
                    AlertService.Delete(new Alert(this.CurrentAlert.Identifier));
                    deleted = true;
                }
            }               
            finally
            {
                if (!deleted)
                {
                    ScriptManager.RegisterClientScriptBlock(
                        this.Page,
                        this.GetType(),
                        "noDeletePermission",
                        "alert('You do not have permission to delete this alert.');",
                        true);
                }
                else
                {
                    // redirect to the AlertManager
                    Response.Redirect("~/Desktop/TabbedPages/Alerts/AlertManager.aspx");
                }
            }          
        }

        /// <summary>
        /// Handles the Click event of the uxButton_Cancel control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            // Leaves without saving; nothing in the session lists is written back to the alert.
            Response.Redirect("~/Desktop/TabbedPages/Alerts/AlertManager.aspx");
        }

        /// <summary>
        /// Fills the children of a clicked column or date-part node on demand. Children are always
        /// cleared before they are added, so clicking the same node twice rebuilds its children
        /// instead of duplicating them.
        /// </summary>
        protected void uxRadTreeView_AlertConfig_NodeClick(object sender, RadTreeNodeEventArgs e)
        {
            if (e.Node.Category == "Column" || e.Node.Category == "DateColumn")
            {
                // parse the node value
                string[] nodeValue = e.Node.Value.Split(":".ToCharArray());

                // The third part of the column key is the filter-type number stored by the
                // query-picker handler, and it decides between date-part children and value
                // children.
                QueryFilter.FilterTypes filterType = (QueryFilter.FilterTypes)(Int32.Parse(nodeValue[2]));
                if (filterType == QueryFilter.FilterTypes.Date)
                {
                    // A date column gets Day, Month and Year children; their values are read later
                    // as the DatePart for counts and for Save.
                    e.Node.Nodes.Clear();
                    e.Node.Nodes.Add(new RadTreeNode("Day", DatePart.Day.ToString()));
                    e.Node.Nodes[e.Node.Nodes.Count - 1].Category = "DatePart";

                    e.Node.Nodes.Add(new RadTreeNode("Month", DatePart.Month.ToString()));
                    e.Node.Nodes[e.Node.Nodes.Count - 1].Category = "DatePart";

                    e.Node.Nodes.Add(new RadTreeNode("Year", DatePart.Year.ToString()));
                    e.Node.Nodes[e.Node.Nodes.Count - 1].Category = "DatePart";
                    this.uxRadTreeView_AlertConfig.CollapseAllNodes();
                    e.Node.ExpandParentNodes();
                    e.Node.Expanded = true;
                }
                else
                {
                    // find the number of items in the list and display in the GQL
                    QueryLoadSpan ql = new QueryLoadSpan()
                                            {
                                                ViewName = {Load = true},
                                                Query = {Load = true}
                                            };

                    // Loads the selected query so its distinct values for this column can be
                    // listed, scoped to the current rep.
                    Query q = QueryService.Get(Int32.Parse(this.uxQueryPicker_Manager.SelectedQuery), ql);

                    DataSet ds = QueryResultsService.GetGaugeRows(q, nodeValue[0], new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                    e.Node.Nodes.Clear();
                    if (DataAccessHelper.DataSetContainsRows(ds))
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // avoid HTML-injection: do not show these columns
                            if (!HtmlUtility.TextHasHtml(dr.Field<string>("GAUGE_VALUE"), this.Server))
                            {
                                e.Node.Nodes.Add(new RadTreeNode()
                                {
                                    Text = dr.Field<string>("GAUGE_VALUE"),
                                    Value = dr.Field<string>("GAUGE_VALUE"),
                                    Category = "GaugeNode",
                                    AllowEdit = false
                                });
                            }
                        }

                        // add a node for editing
                        RadTreeNode editNode = new RadTreeNode(string.Format("Add unlisted {0}", e.Node.Text), "Custom");
                        // Inside this branch the clicked node is a Column or DateColumn, so the
                        // edit node always becomes "Custom" here.
                        editNode.Category = e.Node.Category == "DatePart" ? "CustomDate" : "Custom";
                        editNode.AllowEdit = true;
                        e.Node.Nodes.Add(editNode);
                        this.uxRadTreeView_AlertConfig.CollapseAllNodes();
                        e.Node.ExpandParentNodes();
                        e.Node.Expanded = true;
                    }
                }
            }
            else if (e.Node.Category == "DatePart")
            {
                // A date-part node's parent holds the column key; its alias is needed for the
                // gauge query.
                string[] nodeValue = e.Node.ParentNode.Value.Split(":".ToCharArray());

                // find the number of items in the list and display in the GQL
                QueryLoadSpan ql = new QueryLoadSpan()
                {
                    ViewName = { Load = true },
                    Query = { Load = true }
                };

                Query q = QueryService.Get(Int32.Parse(this.uxQueryPicker_Manager.SelectedQuery), ql);

                // The clicked node's value is the DatePart, for example Month, used to group the
                // column's values.
                DataSet ds = QueryResultsService.GetGaugeRows(q, nodeValue[0], new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), (DatePart)Int32.Parse(e.Node.Value));
                e.Node.Nodes.Clear();
                if (DataAccessHelper.DataSetContainsRows(ds))
                {
                    Func<DataRow, RadTreeNode> selector =
                        row => new RadTreeNode()
                        {
                            Text = row.Field<string>("GAUGE_VALUE"),
                            Value = row.Field<string>("GAUGE_VALUE"),
                            Category = "GaugeDateNode",
                            AllowEdit = false
                        };

                    EnumerableRowCollection<RadTreeNode> query =
                        from DataRow row in ds.Tables[0].AsEnumerable()
                        select selector(row);

                    e.Node.Nodes.AddRange(query.Cast<RadTreeNode>());

                    // add a node for editing
                    RadTreeNode editNode = new RadTreeNode(string.Format("Add unlisted {0}", e.Node.Text), "Custom");
                    // The clicked node here is always a DatePart node, so the edit node is always
                    // "CustomDate", and Save then reads its DatePart from the parent.
                    editNode.Category = e.Node.Category == "DatePart" ? "CustomDate" : "Custom";
                    editNode.AllowEdit = true;
                    e.Node.Nodes.Add(editNode);
                    this.uxRadTreeView_AlertConfig.CollapseAllNodes();
                    e.Node.ExpandParentNodes();
                    e.Node.Expanded = true;
                }
            }

            // Clicking a column or date-part node leaves the label cleared by DrawSeries; clicking
            // a value node shows its count.
            this.DrawSeries();
        }

        /// <summary>
        /// Handles the Click event of the uxLinkButton_ManageAvailability control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxLinkButton_ManageAvailability_Click(object sender, EventArgs e)
        {
            // The chart area is hidden with CSS rather than Visible, so its controls are still
            // rendered and keep their state while the availability panel is open.
            uxDiv_ChartArea.Style[HtmlTextWriterStyle.Display] = "none";
            uxPanel_Availability.Visible = true;
            this.DrawSeries();
        }

        /// <summary>
        /// Handles the Click event of the uxButton_Finish control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxButton_Finish_Click(object sender, EventArgs e)
        {
            // Reverses uxLinkButton_ManageAvailability_Click: closes the panel and shows the chart
            // area again. The session lists already hold every change made in the panel.
            this.uxPanel_Availability.Visible = false;
            uxDiv_ChartArea.Style[HtmlTextWriterStyle.Display] = string.Empty;
            this.DrawSeries();
        }

        protected void uxLinkButton_RemoveRestriction_Click(object sender, EventArgs e)
        {
            // Each selected grid row value has the form "identifier:restrictorType". Rows whose
            // type matches a Group's RestrictorType are removed from GroupsToPushTo, and all
            // others from SupportRepresentativesToPushTo.
            string groupRestrictorType = new Group().RestrictorType;
            char[] splitChars = { ':' };
            string[] thisSplitValue;

            foreach (string thisString in this.uxGridView_Restrictions.RowSelector.SelectedValues)
            {
                thisSplitValue = thisString.Split(splitChars);
                if (thisSplitValue[1] == groupRestrictorType)
                {
                    // Removal passes a new stub built from the identifier, so it depends on how
                    // the collection matches that stub against the entries it stores.
                    this.GroupsToPushTo.Remove(new Group(Int32.Parse(thisSplitValue[0])));
                }
                else
                {
                    this.SupportRepresentativesToPushTo.Remove(new SupportRepresentative(Int32.Parse(thisSplitValue[0])));
                }
            }
            // The row selection is cleared before the rebind so removed rows are not shown as
            // still selected. The rebind calls the Selecting handler, which rebuilds the grid from
            // the session lists.
            this.uxGridView_Restrictions.RowSelector.SelectedValues.Clear();
            this.uxGridView_Restrictions.RowSelector.ClearSelectedRows(this.uxGridView_Restrictions);
            this.uxGridView_Restrictions.DataBind();
        }

        /// <summary>
        /// Handles the Click event of the uxButton_AddRestriction control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxButton_AddRestriction_Click(object sender, EventArgs e)
        {
            // add selected groups to the SavedQuery of GroupsWithAccess
            foreach (Group group in this.uxGroupSelect.SelectedGroups)
            {
                // Adds to the session lists; nothing is written to the alert until Save copies it
                // to each rep.
                this.GroupsToPushTo.Add(group);
            }

            // add selected support reps to the SavedQuery of SupportRepresentativesWithAccess
            foreach (SupportRepresentative supportRep in this.uxRepSelect.SelectedReps)
            {
                this.SupportRepresentativesToPushTo.Add(supportRep);
            }

            // The pickers are cleared so the next time the panel opens it starts from PreSelected
            // entries instead of a stale selection.
            this.uxGroupSelect.SelectedGroups.Clear();
            this.uxRepSelect.SelectedReps.Clear();

            this.uxPanel_Availability.Visible = true;
            this.uxPanel_AddRepsOrGroups.Visible = false;

            this.uxGridView_Restrictions.DataBind();

        }

        /// <summary>
        /// Handles the Click event of the uxLinkButton_AddRestriction control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxLinkButton_AddRestriction_Click(object sender, EventArgs e)
        {
            this.uxPanel_AddRepsOrGroups.Visible = true;
            this.uxPanel_Availability.Visible = false;

            // Preloads the pickers with the current session entries so reps and groups already
            // chosen show as selected. Insert(0) puts them in reverse order of the session lists.
            this.uxGroupSelect.PreSelectedGroups.Clear();
            foreach (Group group in this.GroupsToPushTo)
            {
                this.uxGroupSelect.PreSelectedGroups.Insert(0, group);
            }

            this.uxRepSelect.PreSelectedReps.Clear();
            foreach (SupportRepresentative rep in this.SupportRepresentativesToPushTo)
            {
                this.uxRepSelect.PreSelectedReps.Insert(0, rep);
            }
        }

        /// <summary>
        /// Handles the Click event of the uxButton_CancelAdd control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxButton_CancelAdd_Click(object sender, EventArgs e)
        {
            // Closes the add panel without touching GroupsToPushTo or
            // SupportRepresentativesToPushTo.
            this.uxGroupSelect.SelectedGroups.Clear();
            this.uxRepSelect.SelectedReps.Clear();
            this.uxPanel_AddRepsOrGroups.Visible = false;

            this.uxPanel_Availability.Visible = true;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the uxRadioButtonList_RepOrGroup control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxRadioButtonList_RepOrGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 shows the group picker; any other index shows the rep picker.
            this.uxPanel_Groups.Visible = this.uxRadioButtonList_RepOrGroup.SelectedIndex == 0;
            this.uxPanel_Reps.Visible = !this.uxPanel_Groups.Visible;
        }

        /// <summary>
        /// Selects the specified source list.
        /// </summary>
        /// <param name="restrictions">The restrictions.</param>
        /// <param name="sortExpression">The sort expression.</param>
        /// <returns></returns>
        public static List<IAccessRestrictor> Select(List<IAccessRestrictor> restrictions, string sortExpression)
        {
            // Sorts the list in place only when a sort expression is given; a null or empty
            // expression returns the list in the order the Selecting handler built it.
            if (sortExpression != null && sortExpression != string.Empty)
            {
                Utilities<IAccessRestrictor>.Sort(sortExpression, restrictions);
            }

            return restrictions;
        }

        /// <summary>
        /// Handles the Selecting event of the uxObjectDataSource_Restrictions control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs"/> instance containing the event data.</param>
        protected void uxObjectDataSource_Restrictions_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Groups come first and reps after them in one list, and the grid rows are built from
            // it. The "restrictions" key matches the parameter name of Select.
            List<IAccessRestrictor> restriction = new List<IAccessRestrictor>();

            foreach (Group group in this.GroupsToPushTo)
            {
                restriction.Add(group);
            }
            foreach (SupportRepresentative rep in this.SupportRepresentativesToPushTo)
            {
                restriction.Add(rep);
            }

            e.InputParameters.Add("restrictions", restriction);
        }


        protected void uxButton_ReturnFromEdit_OnClick(object sender, EventArgs e)
        {
            try
            {
                // Applies the currently selected query again; any exception from that is
                // swallowed, so the page stays as it is.
                this.uxQueryPicker_Manager.SetSelectedQuery(this.uxQueryPicker_Manager.SelectedQuery);
            }
            catch
            {
                // ignore failures when reselecting the query
            }
        }

        /// <summary>
        /// Turns the text a rep typed into the "Add unlisted" node into that node's value and shows
        /// it as, for example, "Urgent (Custom)" with value "Urgent". The node keeps its Custom or
        /// CustomDate category, so Save still reads the column key from its parent or grandparent.
        /// </summary>
        protected void uxRadTreeView_AlertConfig_NodeEdit(object sender, RadTreeNodeEditEventArgs e)
        {
            RadTreeNode editedNode = e.Node;
            string newText = e.Text;

            editedNode.Text = string.Format("{0} (Custom)", newText);
            editedNode.Value = newText;
            this.DrawSeries();
        }
    }
}

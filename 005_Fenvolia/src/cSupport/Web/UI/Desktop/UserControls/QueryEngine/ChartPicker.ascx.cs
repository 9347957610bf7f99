/*
 * Renders the charts a support representative can reach as a Telerik tree, shown on its own in
 * Manager mode and inside a combo box drop-down in the other modes. On the first request
 * RenderStart loads the charts and AddNodeToTreeView files each one under a module folder beneath
 * one of two root nodes, stamping edit, copy and delete attributes on the node in Manager and
 * designer modes. Page_Load reads those attributes from the selected nodes to show or hide the
 * action links. The chosen chart id lives in a hidden field that server code and the client script
 * from RenderJavascript both read and write. Node clicks reach uxRadTreeView_NodeClick, which
 * raises SelectedValueChanged and copies the node into the combo box and hidden field unless
 * ClearSelectedQueryChart has just set clearingChart.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using mivaTix.Framework.Web;
using System.Collections.Generic;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine
{
    public partial class ChartPicker : System.Web.UI.UserControl
    {
        #region ReferenceEvents

        /// <summary>
        /// Raised by uxRadTreeView_NodeClick, including the simulated click in
        /// SetSelectedQueryChart; in this class that handler is attached only when
        /// AllowManagerPostback is set to true.
        /// </summary>
        public event RadTreeViewEventHandler SelectedValueChanged;

        #endregion

        #region Properties

        //Public
        //******************

        /// <summary>
        /// This is for indentify this particular control so that we can use JS to give independence from two
        /// objects on the same page. 
        /// </summary>
        public int PortalId
        {
            // Becomes the suffix of every client function name and of the script block key in
            // RenderJavascript; Page_Load emits that script only when this is nonzero or the query
            // string gives a positive PortalId.
            get { return _portalId; }
            set { _portalId = value; }
        }

        public bool ShowAddLink
        {
            // Write-only; it only toggles the add link's visibility.
            set { uxLinkButton_NewChart.Visible = value; }
        }

        public bool AllowManagerPostback
        {
            get
            {
                return this.allowManagerPostback;
            }
            set
            {
                this.allowManagerPostback = value;
                // Attaching happens inside the setter, so it has to run on each request before
                // postback events fire; setting false does not detach a handler that is already
                // attached.
                if (this.allowManagerPostback)
                {
                    uxRadTreeView_Charts.NodeClick += new RadTreeViewEventHandler(uxRadTreeView_NodeClick);
                }
            }
        }

        public PickerType ChartPickerType
        {
            get { return _ChartPickerType; }
            set { _ChartPickerType = value; }
        }

        /// <summary>
        /// Manager mode uses the standalone tree; Viewer and ComponentPicker use the tree held in
        /// the combo box.
        /// </summary>
        private bool IsManager { get { return ChartPickerType == PickerType.Manager; } }
        public bool IsDesigner
        {
            get { return _isDesigner; }
            set { _isDesigner = value; }
        }

        public RadTreeView ChartTree
        {
            get
            {
                // Resolved once and cached for the control instance; outside Manager mode the tree
                // is found in the template of the combo box's first item, so that item must exist.
                if (_ChartTree == null)
                {
                    if (IsManager)
                        _ChartTree = uxRadTreeView_Charts;
                    else
                        _ChartTree = uxRadComboBox_Charts.Items[0].FindControl("uxRadTreeView_Charts") as RadTreeView;
                }
                return _ChartTree;
            }
        }

        public string SelectedChart
        {
            get
            {
                // An empty hidden field reads as "0", the no-selection value that
                // ComponentSelectedNotAvailable tests for.
                if (String.IsNullOrEmpty(uxHiddenField_SelectedChart.Value))
                    return "0";
                else
                    return uxHiddenField_SelectedChart.Value;
            }
            set
            {
                uxHiddenField_SelectedChart.Value = value;
            }
        }

        public bool ComponentSelectedNotAvailable
        {
            // True when no chart id is stored or the combo box text is empty, as it is after
            // ClearSelectedQueryChart.
            get { return SelectedChart == "0" || String.IsNullOrEmpty(uxRadComboBox_Charts.Text); }
        }

        /// <summary>
        /// Used to get the selected tree node value from the data posted on the form
        /// </summary>
        public string HiddenFieldFormValue
        {
            // Reads the raw posted value from Request.Form by the field's UniqueID instead of
            // through the control's Value.
            get { return Request.Form.Get(this.uxHiddenField_SelectedChart.UniqueID); }
        }

        #endregion

        #region PageLifeCycle

        protected void Page_Load(object sender, EventArgs e)
        {
            // Register the client script if it hasn't been done so already.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("ChartPickerJavascript"))
            {
                // The include key is fixed, so several pickers on one page register the script
                // file only once.
                Page.ClientScript.RegisterClientScriptInclude("ChartPickerJavascript", ResolveClientUrl("~/Desktop/UserControls/QueryEngine/ChartPicker.ascx.js"));
            }
            //make sure we only load this up for the first time
            if (!IsPostBack)
            {
                // The tree is built only on the first request; RebindTree and
                // SetSelectedQueryChart rebuild it when asked.
                RenderStart();
                if (IsDesigner)
                {
                    this.uxRadComboBox_Charts.Height = Unit.Pixel(500);
                }
                else if (this.ChartPickerType == PickerType.ComponentPicker)
                {
                    ChartTree.Height = Unit.Pixel(140);
                    this.uxRadComboBox_Charts.Height = Unit.Pixel(140);
                }
            }
            //always do this
            //Checking to make sure the add view is only visible to those with permission
            uxDiv_NewChart.Style[HtmlTextWriterStyle.Display] = CurrentRepProxyService.IsInRole(AccessRoleTypes.Chart_Author) ? "inline" : "none";

            // select the chart on page load
            if (!IsPostBack &&
                IsManager &&
                !String.IsNullOrEmpty(Page.Request.QueryString["ChartID"]))
            {
                // Preselects the chart named by ChartID in the query string and expands its folder
                // and root so it is visible.
                RadTreeNode chartNode = ChartTree.FindNodeByValue(Page.Request.QueryString["ChartID"]);
                if (chartNode != null)
                {
                    chartNode.Selected = true;
                    chartNode.ExpandParentNodes();
                }
            }

            // Permission attributes are stamped only in Manager and designer modes, which is why
            // the link toggling is limited to them.
            if (IsManager || IsDesigner)
            {
                if (ChartTree.SelectedNodes.Count > 0)
                {
                    // One leaf selected: each link follows that node's own attribute, for example
                    // "false" in delete hides the delete link.
                    if (ChartTree.SelectedNodes.Count == 1 && ChartTree.SelectedNode.Nodes.Count == 0)
                    {
                        if (!IsDesigner)
                        {
                            uxDiv_EditChart.Style[HtmlTextWriterStyle.Display] = bool.Parse(ChartTree.SelectedNode.Attributes["edit"]) ? "inline" : "none";
                            uxDiv_DeleteChart.Style[HtmlTextWriterStyle.Display] = bool.Parse(ChartTree.SelectedNode.Attributes["delete"]) ? "inline" : "none";
                            uxDiv_CopyChart.Style[HtmlTextWriterStyle.Display] = bool.Parse(ChartTree.SelectedNode.Attributes["copy"]) ? "inline" : "none";
                        }
                        else
                            uxDiv_DesignerEditChart.Style[HtmlTextWriterStyle.Display] = bool.Parse(ChartTree.SelectedNode.Attributes["edit"]) ? "inline" : "none";
                    }
                    else
                    {
                        // Several nodes or a folder selected: the rights are OR-ed over the
                        // non-folder nodes, and the loop stops once all three are true.
                        bool hadEditRight = false;
                        bool hadCopyRight = false;
                        bool hadDeleteRight = false;
                        foreach (RadTreeNode node in ChartTree.SelectedNodes)
                        {
                            if (node.Category != "folder")
                            {
                                if (!hadEditRight)
                                    hadEditRight = bool.Parse(node.Attributes["edit"]);

                                if (!hadCopyRight)
                                    hadCopyRight = bool.Parse(node.Attributes["copy"]);

                                if (!hadDeleteRight)
                                    hadDeleteRight = bool.Parse(node.Attributes["delete"]);

                                if (hadCopyRight && hadEditRight && hadDeleteRight)
                                    break;
                            }    
                        }
                        // Edit acts on the single SelectedNode, so it is hidden whenever the
                        // selection is not a single chart.
                        uxDiv_EditChart.Style[HtmlTextWriterStyle.Display] = "none";
                        uxDiv_DesignerEditChart.Style[HtmlTextWriterStyle.Display] = "none";
                        if (!IsDesigner)
                        {
                            uxDiv_DeleteChart.Style[HtmlTextWriterStyle.Display] = hadDeleteRight && !IsDesigner ? "inline" : "none";
                            // Copy likewise needs a single chart, so only delete can apply to a
                            // multi-selection.
                            uxDiv_CopyChart.Style[HtmlTextWriterStyle.Display] = "none";   
                        }    
                    }
                }
            } 
            // Client script is emitted only when a portal id is known, either set on the control
            // or taken from the query string.
            if (this.PortalId != 0)
            {
                RenderJavascript();
            }
            else if (!String.IsNullOrEmpty(Request.QueryString["PortalId"]) && int.Parse(Request.QueryString["PortalId"]) > 0)
            {
                this.PortalId = int.Parse(Request.QueryString["PortalId"]);
                RenderJavascript();
            }
        }

        public void RenderStart()
        {
            // Exactly one of the two panels shows, depending on the mode.
            this.uxPanel_ChartManager.Visible = IsManager;
            this.uxPanel_ChartSelector.Visible = !IsManager;

            // The load span picks which related fields are fetched for each chart;
            // AddNodeToTreeView reads the title, module, author and query.
            QueryChartLoadSpan qchart = new QueryChartLoadSpan();
            qchart.Title.Load = true;
            qchart.Query.Module.Load = true;
            qchart.Module.Load = true;
            qchart.Author.Load = true;
            qchart.IsChart.Load = true;
            qchart.GaugeType.Load = true;
            qchart.ChartType.Load = true;
            qchart.TeamChart.Load = true;
            qchart.GroupsWithAccess.Load = true;
            qchart.SupportRepresentativesWithAccess.Load = true;
            // add the trees
            EntityQuery query = new EntityQuery();
            query.SortExpression = "Title";
            // Sorting by title means nodes land in each folder in title order, because they are
            // appended in sequence.
            AddNodeToTreeView(QueryChartCollectionService.Get(qchart, CurrentRepProxyService.SupportRepresentative, query), false);
            try
            {
                // FindNodeByValue yields null when no node matches, and the exception that follows
                // is swallowed, so an empty or unknown id just leaves nothing selected.
                ChartTree.FindNodeByValue(this.uxHiddenField_SelectedChart.Value).Selected = true;
            }
            catch
            {
                // well we tried
            }
        }

        private void RenderJavascript()
        {
            // if you change these you need to make them unique to the user control... change PortalId Accordingly
            // set the client script method as not every grid will need to have this functionality
            StringBuilder qClientFunction = new StringBuilder();
            // Builds the node-clicking handler; doubled braces are literal braces for
            // AppendFormat, and this call opens the function that the call at 270 closes. With
            // PortalId 7 the name becomes chartNodeClicking_7.
            qClientFunction.AppendFormat("function chartNodeClicking_{0}(sender, args){{", PortalId);
            qClientFunction.AppendFormat("var comboBox = $find('{0}');{1}var node = args.get_node();", uxRadComboBox_Charts.ClientID, Environment.NewLine);

            // added this so that if dealing with a category you can expand
            qClientFunction.AppendFormat(@"if (node.get_category() != null) {{
                    node.set_expanded(!node.get_expanded());
                    args.set_cancel(true);
                    ChartStopPropagation_{0}();
                    return;
                }}",PortalId);

            // Clicking the chart already stored in the hidden field is cancelled, so a chart node
            // that posts back does not post back again for the same choice.
            qClientFunction.AppendFormat(@"if ($('#{0}').val() == node.get_value()) {{
                    args.set_cancel(true);
                    ChartStopPropagation_{1}();
                    return;
                }}",uxHiddenField_SelectedChart.ClientID, PortalId);

            // Otherwise the chart's text goes into the combo box, its id into the hidden field,
            // and the drop-down closes.
            qClientFunction.AppendFormat(@"comboBox.set_text(node.get_text());
                    $('#{0}').val(node.get_value());
                    comboBox.hideDropDown();
                }}", uxHiddenField_SelectedChart.ClientID);

            // Closing is cancelled when the DOM event's target sits inside the element whose id is
            // the combo ClientID plus "_DropDown", so clicks in the tree keep the drop-down open.
            // ChartStopPropagation is called without an argument and falls back to window.event.
            qClientFunction.AppendFormat(@"function chartClientDropDownClosing_{0}(sender, args) {{
                    if (args.get_domEvent() != null && chartIsChildOfComboBox_{0}(args.get_domEvent().target)) {{
                        args.set_cancel(true);
                    }}
                }}

                function chartIsChildOfComboBox_{0}(target) {{
                    while (target) {{
                        if (target.id == '{1}' + '_DropDown') {{
                            return true;
                        }}
                        target = target.parentNode;
                    }}
                    return false;
                }}

                function ChartStopPropagation_{0}(e)
                {{
                     if(!e)
                     {{
                        e = window.event;
                     }}
                     e.cancelBubble = true;
                }}

            ", PortalId, uxRadComboBox_Charts.ClientID);

            // The key includes PortalId so each picker registers its own block; ScriptManager
            // registration also works during partial postbacks.
            ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), string.Format("chartComboBoxMethods_{0}", PortalId), qClientFunction.ToString(), true);

            // Binds the generated function names to the tree and combo box events.
            ChartTree.OnClientNodeClicking = string.Format("chartNodeClicking_{0}", PortalId);
            uxRadComboBox_Charts.OnClientDropDownClosing = string.Format("chartClientDropDownClosing_{0}", PortalId);
        }

        #endregion

        #region Page Methods

        /// <summary>
        /// Charts the rep lacks permission for are skipped outside Manager mode, and a chart whose
        /// id is already in the tree is skipped, so calling this again only adds new charts.
        /// isExpanding is not read.
        /// </summary>
        private void AddNodeToTreeView(QueryChartCollection queryCharts, bool isExpanding)
        {
            foreach (QueryChart qchart in queryCharts)
            {
                bool allowEdit = false;
                bool allowCopy = false;
                bool allowDelete = false;

                bool isComponentInThisModule = QueryService.HasPermission(qchart.Query, CurrentRepProxyService.SupportRepresentative);

                if (IsManager || isComponentInThisModule)
                {
                    if (ChartTree.FindNodeByValue(qchart.Identifier.ToString()) == null)
                    {

                        RadTreeNode node = new RadTreeNode(qchart.ToString(), qchart.Identifier.ToString());

                        RadTreeNode nodeWithProperCategory = null;
                        if (!IsManager)
                        {
                            // Outside Manager mode a chart click posts back to the server.
                            node.PostBack = true;
                        }

                        // Root index 1 holds the rep's own charts and index 0 all others; the two
                        // root nodes are not created in this class and must already exist.
                        int treenodePlace = qchart.Author.Identifier == CurrentRepProxyService.SupportRepresentative.Identifier ? 1 : 0;
                        nodeWithProperCategory = ChartTree.Nodes[treenodePlace].Nodes.FindNodeByValue((string)qchart.Module);

                        // we only want folders to appear if it is a team node or a personal node that can be edited 
                        if (IsManager)
                        {
                            // Edit needs a saved author and query permission, plus either
                            // ownership or a shared chart with Chart_Edit_Shared; another rep's
                            // unshared chart (root 0, IsShared false) gets false.
                            allowEdit = !qchart.Author.IsNew && isComponentInThisModule &&
                                (treenodePlace == 1 ||
                                (treenodePlace == 0 && qchart.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Edit_Shared)));

                            allowCopy = isComponentInThisModule && CurrentRepProxyService.IsInRole(AccessRoleTypes.Chart_Author);

                            // && binds tighter than ||, so this is a saved author and (own private
                            // chart with Chart_Create_Private, or any shared chart with
                            // Chart_Delete_Shared); an own shared chart is deletable only with
                            // Chart_Delete_Shared.
                            allowDelete = !qchart.Author.IsNew &&
                                (treenodePlace == 1 && !qchart.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Private) ||
                                 qchart.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Delete_Shared));

                            // Stored as "true"/"false" strings, which Page_Load and
                            // DeleteSelectedNodes parse back with bool.Parse.
                            node.Attributes["edit"] = allowEdit.ToString().ToLower();
                            node.Attributes["copy"] = allowCopy.ToString().ToLower();
                            node.Attributes["delete"] = allowDelete.ToString().ToLower();

                        }
                        else if (IsDesigner)
                        {
                            allowEdit = !qchart.Author.IsNew && isComponentInThisModule &&
                                (treenodePlace == 1 ||
                                (treenodePlace == 0 && qchart.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Edit_Shared)));


                            node.Attributes["edit"] = allowEdit.ToString().ToLower();   
                        }

                        //we only want the items to be show if we are the manager
                        //if we are not the manager we do not want to show empty nodes
                        //if allow edit, copy or delete the the node will be displayed
                        if (!IsManager || allowEdit || allowDelete || allowCopy)
                        {
                            if (nodeWithProperCategory == null)
                            {
                                // Category node isnt there add it
                                RadTreeNode newNode = new RadTreeNode((string)qchart.Module, (string)qchart.Module);
                                newNode.Category = "folder";
                                newNode.ImageUrl = ResolveUrl("../../Images/folder.gif");
                                newNode.ExpandedImageUrl = newNode.SelectedImageUrl = ResolveUrl("../../Images/folder_open.gif");
                                ChartTree.Nodes[treenodePlace].Nodes.Add(newNode);
                                nodeWithProperCategory = newNode;
                            }
                            nodeWithProperCategory.Nodes.Add(node);
                        }
                    }
                }
            }
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// The event is raised first, then the combo box and hidden field are synced; clearingChart
        /// is reset on every call, so at most one click is left unsynced after a clear.
        /// </summary>
        protected void uxRadTreeView_NodeClick(object sender, RadTreeNodeEventArgs e)
        {
            if (SelectedValueChanged != null)
            {
                SelectedValueChanged(sender, e);
            }

            if (!clearingChart)
            {
                uxRadComboBox_Charts.SelectedItem.Text = e.Node.Text;
                uxHiddenField_SelectedChart.Value = e.Node.Value;
            }
            clearingChart = false;
        }

        public void RebindTree()
        {
            // Only the children of the two roots are cleared, keeping the roots, and then
            // RenderStart rebuilds. This acts on uxRadTreeView_Charts, which is ChartTree only in
            // Manager mode.
            uxRadTreeView_Charts.CollapseAllNodes();
            uxRadTreeView_Charts.Nodes[0].Nodes.Clear();
            uxRadTreeView_Charts.Nodes[1].Nodes.Clear();
            RenderStart();
        }

        public void SetSelectedQueryChart()
        {
            SetSelectedQueryChart(string.Empty);
        }
        /// <summary>
        /// Looks up the stored id in the tree and, separately, in a fresh minimal-span fetch of the
        /// rep's charts; a non-numeric stored id makes int.Parse throw. Membership is tested with a
        /// QueryChart built from the id, so it depends on QueryChart's equality.
        /// </summary>
        public void SetSelectedQueryChart(string newTitle)
        {
            // fix the titile here... so that it always gets reset.
            uxRadTreeView_Charts.ClearSelectedNodes();
            RadTreeNode node = ChartTree.FindNodeByValue(this.uxHiddenField_SelectedChart.Value);
            QueryChartCollection charts = QueryChartCollectionService.Get(new QueryChartLoadSpan(false), CurrentRepProxyService.SupportRepresentative);
            bool existsInCollection = !string.IsNullOrEmpty(this.uxHiddenField_SelectedChart.Value) && charts.Contains(new QueryChart(int.Parse(this.uxHiddenField_SelectedChart.Value)));
            if (node == null)
            {
                //rerender query
                RenderStart();
            }

            if (node == null)
            {
                if (existsInCollection)
                {
                    node = ChartTree.FindNodeByValue(this.uxHiddenField_SelectedChart.Value);
                }
            }

            if (node != null)
            {
                if (existsInCollection)
                {
                    node.Selected = true;

                    if (!string.IsNullOrEmpty(newTitle))
                    {
                        node.Text = newTitle;
                    }
                    node.ExpandParentNodes();
                    // Simulates a click so SelectedValueChanged fires and the combo box and hidden
                    // field are synced, unless ClearSelectedQueryChart ran earlier in this
                    // request.
                    uxRadTreeView_NodeClick(this.uxRadTreeView_Charts, new RadTreeNodeEventArgs(node));
                }
            }
        }

        /// <summary>
        /// Clears the stored id, tree state and combo box; clearingChart makes the next
        /// uxRadTreeView_NodeClick skip copying the node into the combo box and hidden field.
        /// </summary>
        public void ClearSelectedQueryChart()
        {
            this.SelectedChart = string.Empty;
            this.ChartTree.ClearSelectedNodes();
            this.ChartTree.CollapseAllNodes();
            this.uxRadComboBox_Charts.Text = string.Empty;
            this.uxRadComboBox_Charts.ClearSelection();
            uxDiv_DesignerEditChart.Style[HtmlTextWriterStyle.Display] = "none";
            clearingChart = true;
        }

        #endregion

        #region Control Events

        protected void uxLinkButton_EditChart_Click(object sender, EventArgs e)
        {
            // Needs a selected node, which the edit link's visibility rules aim for; the true
            // argument ends the current response.
            Response.Redirect(ResolveUrl(string.Format("~/Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx?EditFromManager={0}", ChartTree.SelectedNode.Value)), true);
        }

        protected void uxLinkButton_DesignerEditChart_Click(object sender, EventArgs e)
        {
            // In designer mode the editor opens in a new window through script, leaving this page
            // in place; otherwise the browser is redirected.
            if (IsDesigner)
                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "editFromDesigner", string.Format("window.open('{0}?Edit={1}')", ResolveUrl(string.Format("~/Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx")), ChartTree.SelectedNode.Value), true);
            else
                Response.Redirect(string.Format("{0}?Edit={1}", ResolveUrl(string.Format("~/Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx")), ChartTree.SelectedNode.Value), true);
        }

        protected void uxLinkButton_CopyChart_Click(object sender, EventArgs e)
        {
            // The {0} placeholder sits inside the resolved URL and is filled with the chart id
            // afterwards.
            Response.Redirect(string.Format(ResolveUrl("~/Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx?Copy={0}"), ChartTree.SelectedNode.Value), true);
        }

        protected void uxLinkButton_DeleteChart_Click(object sender, EventArgs e)
        {
            DeleteSelectedNodes();
        }

        /// <summary>
        /// Deletes each selected chart whose delete attribute is true, skipping folders. A folder
        /// whose last chart is removed is queued and removed after the loop; for example a folder
        /// holding only chart A, with A selected, loses A and is then removed from its root.
        /// </summary>
        private void DeleteSelectedNodes()
        {
            List<RadTreeNode> nodesToDelete = new List<RadTreeNode>();
            QueryChartLoadSpan qclspan = new QueryChartLoadSpan(false);
            foreach (RadTreeNode node in this.uxRadTreeView_Charts.SelectedNodes)
            {
                if (node.Category != "folder" && bool.Parse(node.Attributes["delete"]))
                {
                    // Each chart is loaded by id with a minimal load span and then deleted through
                    // the service.
                    QueryChartService.Delete(QueryChartService.Get(int.Parse(node.Value), qclspan));
                    if (node.ParentNode.Nodes.Count == 1)
                    {
                        nodesToDelete.Add(node.ParentNode);
                    }
                    node.ParentNode.Nodes.Remove(node);
                }
            }
            // The selection is cleared before the emptied folders are removed.
            this.uxRadTreeView_Charts.SelectedNodes.Clear();
            foreach (RadTreeNode node in nodesToDelete)
            {
                node.ParentNode.Nodes.Remove(node);
            }
        }

        #endregion

        #region Enumration
        /// <summary>
        /// Manager shows the standalone tree; Viewer and ComponentPicker show the combo box, and
        /// ComponentPicker also gets the shorter height in Page_Load.
        /// </summary>
        public enum PickerType
        {
            Viewer,
            Manager,
            ComponentPicker
        }
        #endregion

        #region Access Members

        private int _portalId;
        private bool allowManagerPostback = false;
        private PickerType _ChartPickerType;
        private bool _isDesigner;
        /// <summary>
        /// Cache for the ChartTree property.
        /// </summary>
        private RadTreeView _ChartTree;
        /// <summary>
        /// One-shot flag set by ClearSelectedQueryChart and reset by the next
        /// uxRadTreeView_NodeClick.
        /// </summary>
        private bool clearingChart = false;

        #endregion
    }
}

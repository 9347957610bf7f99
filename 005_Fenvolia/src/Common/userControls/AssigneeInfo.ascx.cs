/*
 * Shows the support representative assigned to a work item and lets the user pick a new one by
 * browsing routing methods in a Telerik tree that loads its levels on demand. Property setters
 * push their values straight into the markup controls. The host must set Assignee, Category,
 * WorkItem and ServiceLevelAgreement before Page_Load and again on each callback that expands the
 * tree. Page_Load fills the top level with one node per enabled routing method, and each node's
 * Category string records the path chosen so far. uxRadTreeView_Route_NodeExpand splits that
 * string on colons to decide whether to load groups, locations, categories or reps, and rep leaves
 * get a five-part value built by ConvertRepsToList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Telerik.Web.UI;

namespace Fenvolia.Common.userControls
{
    public partial class AssigneeInfo : System.Web.UI.UserControl
    {
        #region Member Variables
        /// <summary>
        /// Defaults to true, so the assignee link shows until a caller disables it.
        /// </summary>
        private bool _enabled = true;
        private bool _isForPurchase;
        private string _linkOnClientClick;
        private string _groupName = string.Empty;
        private bool _showGroup = true;
        private bool _showLink = true;
        private bool _emailLinksEnabled;
        private string _personTitle = string.Empty;
        private string _personClientClick = string.Empty;
        /// <summary>
        /// Held only for this request. LoadReps reads its Identifier, so the host has to assign it
        /// again on each expansion callback.
        /// </summary>
        private Fenvolia.cSupport.Entities.SupportRepresentative _assignee;
        /// <summary>
        /// Starts as a fresh Category rather than null, so the IsNew checks in PopulateRouteMethods
        /// and LoadCategories can run even when the host never sets one.
        /// </summary>
        private Fenvolia.cSupport.Entities.Category category = new Fenvolia.cSupport.Entities.Category();
        private string _viewOnClientClick;
        /// <summary>
        /// Cache behind RouteByGroupPermission. It keeps its last value when WorkItem matches none
        /// of the three tested types.
        /// </summary>
        private global::mivaTix.Framework.Web.PermissionRoleTypes _routeByGroupPermission;
        /// <summary>
        /// Tested by type for the permission and routing-comments logic, and handed to the routing
        /// service as the work item being routed.
        /// </summary>
        private Fenvolia.cSupport.Entities.IEscalationContainer _workItem;
        private Fenvolia.cSupport.Entities.ServiceLevelAgreement _serviceLevelAgreement;
        /// <summary>
        /// Defaults to true. When false, Page_Load leaves the route tree without nodes.
        /// </summary>
        private bool _routeTreeEnabled = true;

        #endregion

        /// <summary>
        /// The integer value of each member is written into node Value and Category strings and
        /// parsed back in uxRadTreeView_Route_NodeExpand, so reordering or inserting members
        /// changes that encoding; BY_GROUP_STANDARD is 0 and BY_LOCATION_BY_SKILL_LOAD_BALANCED is
        /// 9.
        /// </summary>
        public enum RoutingOption
        {
            BY_GROUP_STANDARD,
            BY_GROUP_LOAD_BALANCED,
            BY_LOCATION_STANDARD,
            BY_LOCATION_LOAD_BALANCED,
            BY_NAME_STANDARD,
            BY_NAME_LOAD_BALANCED,
            BY_SKILL_STANDARD,
            BY_SKILL_LOAD_BALANCED,
            BY_LOCATION_BY_SKILL_STANDARD,
            BY_LOCATION_BY_SKILL_LOAD_BALANCED
        }

        #region Properties
        /// <summary>
        /// Shows either the clickable link or the plain disabled label, never both. ShowLink and
        /// IsForPurchase also write uxLinkButton_Assignee.Visible, so whichever of these setters
        /// runs last decides it.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }

            set
            {
                _enabled = value;
                uxLinkButton_Assignee.Visible = _enabled;
                uxLabel_AssigneeDisabled.Visible = !_enabled;
            }
        }
        /// <summary>
        /// Any assignment, true or false, relabels the caption as Author: and the unassigned text
        /// as System; only the choice between link and label follows the value. A later non-empty
        /// PersonTitle replaces the Author: caption.
        /// </summary>
        public bool IsForPurchase
        {
            set
            {
                _isForPurchase = value;
                uxLinkButton_Assignee.Text = "Author:";
                uxLabel_AssigneeDisabled.Text = "Author:";
                uxDiv_Unassigned.InnerText = "System";
                uxLinkButton_Assignee.Visible = !_isForPurchase;
                uxLabel_AssigneeDisabled.Visible = _isForPurchase;
            }
        }
        /// <summary>
        /// Stored raw but HTML-encoded before it reaches the tooltip label, so markup characters in
        /// a group name display as text.
        /// </summary>
        public string GroupName
        {
            get { return _groupName; }

            set
            {
                _groupName = value;
                uxLabel_MoreRepInfo_Group.Text = HttpUtility.HtmlEncode(_groupName);
            }
        }
        /// <summary>
        /// Hides or shows the whole group block in the tooltip, its caption label included.
        /// </summary>
        public bool ShowGroup
        {
            get { return _showGroup; }
            set
            {
                _showGroup = value;
                uxPlaceHolder_Group.Visible = _showGroup;
            }
        }
        /// <summary>
        /// Hiding the link also hides the route tree, so no routing choice can be made while this
        /// is false.
        /// </summary>
        public bool ShowLink
        {
            get { return _showLink; }
            set
            {
                _showLink = value;
                uxLinkButton_Assignee.Visible = _showLink;
                uxRadTreeView_Route.Visible = _showLink;
            }
        }
        public string LinkOnClientClick
        {
            get { return _linkOnClientClick; }

            // Writes the same OnClientClick as PersonClientClick, so the most recent of the two
            // setters wins.
            set
            {
                _linkOnClientClick = value;
                uxLinkButton_Assignee.OnClientClick = _linkOnClientClick;
            }
        }
        public bool EmailLinksEnabled
        {
            get { return _emailLinksEnabled; }

            // True swaps the plain email and pager labels for clickable link buttons. False shows
            // the labels instead.
            set
            {
                _emailLinksEnabled = value;

                uxLinkButton_Email.Visible = _emailLinksEnabled;
                uxLabel_EmailLabel.Visible = !_emailLinksEnabled;

                uxLinkButton_Pager.Visible = _emailLinksEnabled;
                uxLabel_PagerLabel.Visible = !_emailLinksEnabled;
            }
        }
        /// <summary>
        /// Hidden from the designer property grid. The setter dereferences the value on every line,
        /// so it must not be null.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Fenvolia.cSupport.Entities.SupportRepresentative Assignee
        {
            get { return _assignee; }
            set
            {
                _assignee = value;

                // A new (IsNew) representative shows only the unassigned block, while a saved one
                // shows the details and the tooltip instead.
                uxDiv_AssigneeWithDetails.Visible = uxRadToolTip_MoreInfo.Visible = !_assignee.IsNew;
                uxDiv_Unassigned.Visible = _assignee.IsNew;

                uxLabel_Assignee.Text = HttpUtility.HtmlEncode(_assignee.DisplayName);
                uxLabel_Email.Text = HttpUtility.HtmlEncode(_assignee.EmailAddress);
                // JavaScriptStringEncode escapes quotes and backslashes so an address cannot end
                // the single-quoted literal in the inline handler. HtmlEncode is used instead
                // where text goes into labels.
                uxLinkButton_Email.OnClientClick = string.Format("WorkItem.sendEmailToRep('{0}'); return false;", HttpUtility.JavaScriptStringEncode(_assignee.EmailAddress));

                // The pager row appears only for a non-empty pager address. Its link calls the
                // same client function as the email link, passing the pager address.
                uxPlaceHolder_Pager.Visible = !string.IsNullOrEmpty(_assignee.PagerAddress);
                uxLabel_Pager.Text = HttpUtility.HtmlEncode(_assignee.PagerAddress);
                uxLinkButton_Pager.OnClientClick = string.Format("WorkItem.sendEmailToRep('{0}'); return false;",
                    HttpUtility.JavaScriptStringEncode(_assignee.PagerAddress));

                // The phone row likewise appears only when a phone number is present.
                uxPlaceHolder_Phone.Visible = !string.IsNullOrEmpty(_assignee.Phone);
                uxLabel_Phone.Text = HttpUtility.HtmlEncode(_assignee.Phone);
            }
        }
        public string PersonTitle
        {
            get { return _personTitle; }

            set
            {
                _personTitle = value;

                // An empty title leaves the current caption alone. A title such as Owner becomes
                // Owner: on both the link and the disabled label.
                if (_personTitle != string.Empty)
                {
                    uxLinkButton_Assignee.Text = uxLabel_AssigneeDisabled.Text = string.Format("{0}:", _personTitle);
                }
            }
        }
        public string PersonClientClick
        {
            get { return _personClientClick; }

            set
            {
                _personClientClick = value;
                // Writes the same OnClientClick as LinkOnClientClick, so the last of the two to be
                // set takes effect.
                uxLinkButton_Assignee.OnClientClick = _personClientClick;
            }
        }
        public bool ToolTipOnClick
        {
            set
            {
                // Only true does anything: it wires a click on the details block to open the
                // tooltip, found by its rendered ClientID. Setting false afterwards does not
                // remove a handler already added.
                if (value)
                {
                    uxDiv_AssigneeWithDetails.Attributes.Add("onclick", string.Format("WorkItem.showToolTip('{0}');", uxRadToolTip_MoreInfo.ClientID));
                }
            }
        }
        public string ViewOnClientClick
        {
            get { return _viewOnClientClick; }

            set
            {
                _viewOnClientClick = value;

                // Client script run when the view-details link inside the tooltip is clicked.
                uxLinkButton_ViewRepDetails.OnClientClick = _viewOnClientClick;
            }
        }
        public Fenvolia.cSupport.Entities.Category Category
        {
            get { return category; }
            set { category = value; }
        }
        public global::mivaTix.Framework.Web.PermissionRoleTypes RouteByGroupPermission
        {
            // Picks the route-by-group-only role that matches the work item type. For any other
            // type, or a null WorkItem (is yields false on null), it returns the cached value,
            // which is the enum default on first use.
            get
            {
                if (WorkItem is Fenvolia.cSupport.Entities.Incident)
                {
                    _routeByGroupPermission = global::mivaTix.Framework.Web.PermissionRoleTypes.Incident_Route_By_Group_Only;
                }
                else if (WorkItem is Fenvolia.cSupport.Entities.Problem)
                {
                    _routeByGroupPermission = global::mivaTix.Framework.Web.PermissionRoleTypes.Problem_Route_By_Group_Only;
                }
                else if (WorkItem is Fenvolia.cSupport.Entities.Change)
                {
                    _routeByGroupPermission = global::mivaTix.Framework.Web.PermissionRoleTypes.Change_Route_By_Group_Only;
                }

                return _routeByGroupPermission;
            }
        }
        public Fenvolia.cSupport.Entities.IEscalationContainer WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }
        /// <summary>
        /// Read only by DetermineNeedforRoutingComments, which needs its Identifier for every
        /// non-Problem work item whenever reps are listed.
        /// </summary>
        public Fenvolia.cSupport.Entities.ServiceLevelAgreement ServiceLevelAgreement
        {
            get { return _serviceLevelAgreement; }
            set { _serviceLevelAgreement = value; }
        }
        public bool RouteTreeEnabled
        {
            get { return _routeTreeEnabled; }
            set { _routeTreeEnabled = value; }
        }
        #endregion

        #region EventHandlers
        protected void Page_Load(object sender, EventArgs e)
        {
            // Registering under a fixed key means several copies of this control on one page emit
            // a single script include.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("AssigneeInfoJavascript"))
            {
                Page.ClientScript.RegisterClientScriptInclude("AssigneeInfoJavascript",
                    ResolveClientUrl("~/Common/userControls/AssigneeInfo.ascx.js"));
            }

            // The route tree, caption widths and tooltip size are set on the first request only.
            // RouteTreeEnabled, WorkItem and Category must already hold their values by this
            // point.
            if (!Page.IsPostBack)
            {
                if (RouteTreeEnabled)
                {
                    PopulateRouteMethods();
                }

                if (WorkItem is Fenvolia.cSupport.Entities.Incident && Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Followup.Enabled)
                {
                    // shorten the label width when follow up is enabled due to being able to add other assignees to the work item
                    uxLinkButton_Assignee.Style[System.Web.UI.HtmlTextWriterStyle.Width] = "75px";
                    uxLabel_AssigneeDisabled.Style[System.Web.UI.HtmlTextWriterStyle.Width] = "75px";
                }

                // Browsers reporting the type IE6 get a fixed 250-pixel tooltip width.
                if(Request.Browser.Type == "IE6")
                {
                    uxRadToolTip_MoreInfo.Width = System.Web.UI.WebControls.Unit.Pixel(250);
                }
            }
        }
        /// <summary>
        /// Adds one top-level node per enabled routing family and method, in the order group,
        /// location, name, skill, then location by skill. A Method of Both yields a Standard and a
        /// Load Balanced node, while Standard or LoadBalanced yields just that one. Value and
        /// Category are both the option's integer as text, for example 1 for By Group - Load
        /// Balanced. ServerSideCallBack makes expansion post back to uxRadTreeView_Route_NodeExpand
        /// for the children.
        /// </summary>
        protected void PopulateRouteMethods()
        {
            // The incident routing settings drive the tree whatever the WorkItem type is.
            Fenvolia.cSupport.Data.Proxy.Config.RoutingConfig routing = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Routing;

            if (routing.GroupBased.Enabled)
            {
                if (routing.GroupBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Standard || routing.GroupBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Both)
                {
                    RadTreeNode ByGroupStandardNode = new RadTreeNode("By Group - Standard", ((int)RoutingOption.BY_GROUP_STANDARD).ToString());
                    ByGroupStandardNode.Category = ByGroupStandardNode.Value;
                    ByGroupStandardNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;

                    uxRadTreeView_Route.Nodes.Add(ByGroupStandardNode);
                }

                if (routing.GroupBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.LoadBalanced || routing.GroupBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Both)
                {
                    RadTreeNode ByGroupLoadBalancedNode = new RadTreeNode("By Group - Load Balanced", ((int)RoutingOption.BY_GROUP_LOAD_BALANCED).ToString());
                    ByGroupLoadBalancedNode.Category = ByGroupLoadBalancedNode.Value;
                    ByGroupLoadBalancedNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;

                    uxRadTreeView_Route.Nodes.Add(ByGroupLoadBalancedNode);
                }
            }

            if (routing.LocationBased.Enabled)
            {
                if (routing.LocationBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Standard || routing.LocationBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Both)
                {
                    RadTreeNode ByLocationStandardNode = new RadTreeNode("By Location - Standard", ((int)RoutingOption.BY_LOCATION_STANDARD).ToString());
                    ByLocationStandardNode.Category = ByLocationStandardNode.Value;
                    ByLocationStandardNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;

                    uxRadTreeView_Route.Nodes.Add(ByLocationStandardNode);
                }

                if (routing.LocationBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.LoadBalanced || routing.LocationBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Both)
                {
                    RadTreeNode ByLocationLoadBalancedNode = new RadTreeNode("By Location - Load Balanced", ((int)RoutingOption.BY_LOCATION_LOAD_BALANCED).ToString());
                    ByLocationLoadBalancedNode.Category = ByLocationLoadBalancedNode.Value;
                    ByLocationLoadBalancedNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;

                    uxRadTreeView_Route.Nodes.Add(ByLocationLoadBalancedNode);
                }
            }

            if (routing.NameBased.Enabled)
            {
                if (routing.NameBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Standard || routing.NameBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Both)
                {
                    RadTreeNode ByRepStandardNode = new RadTreeNode("By Name - Standard", ((int)RoutingOption.BY_NAME_STANDARD).ToString());
                    ByRepStandardNode.Category = ByRepStandardNode.Value;
                    ByRepStandardNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;

                    uxRadTreeView_Route.Nodes.Add(ByRepStandardNode);
                }

                if (routing.NameBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.LoadBalanced || routing.NameBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Both)
                {
                    RadTreeNode ByRepLoadBalancedNode = new RadTreeNode("By Name - Load Balanced", ((int)RoutingOption.BY_NAME_LOAD_BALANCED).ToString());
                    ByRepLoadBalancedNode.Category = ByRepLoadBalancedNode.Value;
                    ByRepLoadBalancedNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;

                    uxRadTreeView_Route.Nodes.Add(ByRepLoadBalancedNode);
                }
            }

            // Skill families need a category to walk, so they appear only when categories are
            // enabled and a saved Category has been supplied.
            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled && Category.IsNew == false)
            {
                if (routing.SkillsBased.Enabled)
                {
                    if (routing.SkillsBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Standard || routing.SkillsBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Both)
                    {
                        RadTreeNode BySkillStandardNode = new RadTreeNode("By Skill - Standard", ((int)RoutingOption.BY_SKILL_STANDARD).ToString());
                        BySkillStandardNode.Category = BySkillStandardNode.Value;
                        BySkillStandardNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;

                        uxRadTreeView_Route.Nodes.Add(BySkillStandardNode);
                    }

                    if (routing.SkillsBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.LoadBalanced || routing.SkillsBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Both)
                    {
                        RadTreeNode BySkillLoadBalancedNode = new RadTreeNode("By Skill - Load Balanced", ((int)RoutingOption.BY_SKILL_LOAD_BALANCED).ToString());
                        BySkillLoadBalancedNode.Category = BySkillLoadBalancedNode.Value;
                        BySkillLoadBalancedNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;

                        uxRadTreeView_Route.Nodes.Add(BySkillLoadBalancedNode);
                    }
                }

                if (routing.LocationBySkillBased.Enabled)
                {
                    if (routing.LocationBySkillBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Standard || routing.LocationBySkillBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Both)
                    {
                        RadTreeNode ByLocationBySkillStandardNode = new RadTreeNode("By Location By Skill - Standard", ((int)RoutingOption.BY_LOCATION_BY_SKILL_STANDARD).ToString());
                        ByLocationBySkillStandardNode.Category = ByLocationBySkillStandardNode.Value;
                        ByLocationBySkillStandardNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;

                        uxRadTreeView_Route.Nodes.Add(ByLocationBySkillStandardNode);
                    }

                    if (routing.LocationBySkillBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.LoadBalanced || routing.LocationBySkillBased.Method == Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod.Both)
                    {
                        RadTreeNode ByLocationBySkillLoadEqualNode = new RadTreeNode("By Location By Skill - Load Balanced", ((int)RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED).ToString());
                        ByLocationBySkillLoadEqualNode.Category = ByLocationBySkillLoadEqualNode.Value;
                        ByLocationBySkillLoadEqualNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;

                        uxRadTreeView_Route.Nodes.Add(ByLocationBySkillLoadEqualNode);
                    }
                }
            }
        }
        /// <summary>
        /// Empties the tree first because PopulateRouteMethods only appends. Calling it after
        /// Category changes lets the skill nodes follow the new value.
        /// </summary>
        public void ClearRouteTree()
        {
            uxRadTreeView_Route.Nodes.Clear();

            PopulateRouteMethods();
        }

        #endregion

        /// <summary>
        /// Server-side callback for a node expansion. The node's Category holds the route so far as
        /// colon-separated parts, and the part count picks the level. One part, such as 0, is a
        /// top-level method. Two parts, such as 0:17, are a method plus a group, location or
        /// category id. Three parts, such as 8:3:45, occur only under location by skill.
        /// </summary>
        protected void uxRadTreeView_Route_NodeExpand(object sender, RadTreeNodeEventArgs e)
        {
            string[] categoryArray = e.Node.Category.Split(":".ToCharArray());

            // Splitting an empty Category still yields one empty part, so the emptiness test keeps
            // such a node away from Int32.Parse.
            if (categoryArray.Length == 1 && e.Node.Category != string.Empty)
            {
                //get next level
                RoutingOption routingOption = (RoutingOption)System.Int32.Parse(categoryArray[0]);

                // Group and location methods list their items next. Name methods go straight to
                // reps with empty keys. Skill methods list categories, and location by skill lists
                // locations first.
                switch (routingOption)
                {
                    case RoutingOption.BY_GROUP_STANDARD:
                        e.Node.Nodes.AddRange(LoadGroups(RoutingOption.BY_GROUP_STANDARD));
                        break;

                    case RoutingOption.BY_GROUP_LOAD_BALANCED:
                        e.Node.Nodes.AddRange(LoadGroups(RoutingOption.BY_GROUP_LOAD_BALANCED));
                        break;

                    case RoutingOption.BY_LOCATION_STANDARD:
                        e.Node.Nodes.AddRange(LoadLocations(RoutingOption.BY_LOCATION_STANDARD));
                        break;

                    case RoutingOption.BY_LOCATION_LOAD_BALANCED:
                        e.Node.Nodes.AddRange(LoadLocations(RoutingOption.BY_LOCATION_LOAD_BALANCED));
                        break;

                    case RoutingOption.BY_NAME_STANDARD:
                        e.Node.Nodes.AddRange(LoadReps(RoutingOption.BY_NAME_STANDARD, Fenvolia.cSupport.Entities.IncidentRouteMethod.ByName, string.Empty, string.Empty, false));
                        break;

                    case RoutingOption.BY_NAME_LOAD_BALANCED:
                        e.Node.Nodes.AddRange(LoadReps(RoutingOption.BY_NAME_LOAD_BALANCED, Fenvolia.cSupport.Entities.IncidentRouteMethod.ByName, string.Empty, string.Empty, true));
                        break;

                    case RoutingOption.BY_SKILL_STANDARD:
                        e.Node.Nodes.AddRange(LoadCategories(RoutingOption.BY_SKILL_STANDARD, string.Empty));
                        break;

                    case RoutingOption.BY_SKILL_LOAD_BALANCED:
                        e.Node.Nodes.AddRange(LoadCategories(RoutingOption.BY_SKILL_LOAD_BALANCED, string.Empty));
                        break;

                    case RoutingOption.BY_LOCATION_BY_SKILL_STANDARD:
                        e.Node.Nodes.AddRange(LoadLocations(RoutingOption.BY_LOCATION_BY_SKILL_STANDARD));
                        break;

                    case RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED:
                        e.Node.Nodes.AddRange(LoadLocations(RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED));
                        break;
                }
            }
            else if (categoryArray.Length == 2)
            {
                // The second part is the id picked one level up. For most methods it becomes the
                // first key of the rep lookup. Location by skill instead passes it on as the
                // location for its category level.
                RoutingOption routingOption = (RoutingOption)System.Int32.Parse(categoryArray[0]);

                switch (routingOption)
                {
                    case RoutingOption.BY_GROUP_STANDARD:
                        e.Node.Nodes.AddRange(LoadReps(RoutingOption.BY_GROUP_STANDARD, Fenvolia.cSupport.Entities.IncidentRouteMethod.ByGroup, categoryArray[1], string.Empty, false));
                        break;

                    case RoutingOption.BY_GROUP_LOAD_BALANCED:
                        e.Node.Nodes.AddRange(LoadReps(RoutingOption.BY_GROUP_LOAD_BALANCED, Fenvolia.cSupport.Entities.IncidentRouteMethod.ByGroup, categoryArray[1], string.Empty, true));
                        break;

                    case RoutingOption.BY_LOCATION_STANDARD:
                        e.Node.Nodes.AddRange(LoadReps(RoutingOption.BY_LOCATION_STANDARD, Fenvolia.cSupport.Entities.IncidentRouteMethod.ByLocation, categoryArray[1], string.Empty, false));
                        break;

                    case RoutingOption.BY_LOCATION_LOAD_BALANCED:
                        e.Node.Nodes.AddRange(LoadReps(RoutingOption.BY_LOCATION_LOAD_BALANCED, Fenvolia.cSupport.Entities.IncidentRouteMethod.ByLocation, categoryArray[1], string.Empty, true));
                        break;

                    case RoutingOption.BY_SKILL_STANDARD:
                        e.Node.Nodes.AddRange(LoadReps(RoutingOption.BY_SKILL_STANDARD, Fenvolia.cSupport.Entities.IncidentRouteMethod.BySkill, categoryArray[1], string.Empty, false));
                        break;

                    case RoutingOption.BY_SKILL_LOAD_BALANCED:
                        e.Node.Nodes.AddRange(LoadReps(RoutingOption.BY_SKILL_LOAD_BALANCED, Fenvolia.cSupport.Entities.IncidentRouteMethod.BySkill, categoryArray[1], string.Empty, true));
                        break;

                    case RoutingOption.BY_LOCATION_BY_SKILL_STANDARD:
                        e.Node.Nodes.AddRange(LoadCategories(RoutingOption.BY_LOCATION_BY_SKILL_STANDARD, categoryArray[1]));
                        break;

                    case RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED:
                        e.Node.Nodes.AddRange(LoadCategories(RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED, categoryArray[1]));
                        break;
                }
            }
            else if (categoryArray.Length == 3)
            {
                // Only location by skill has a third level, where both the location and the
                // category ids go to the rep lookup. Any other method with three parts adds
                // nothing.
                RoutingOption routingOption = (RoutingOption)System.Int32.Parse(categoryArray[0]);

                switch (routingOption)
                {
                    case RoutingOption.BY_LOCATION_BY_SKILL_STANDARD:
                        e.Node.Nodes.AddRange(LoadReps(RoutingOption.BY_LOCATION_BY_SKILL_STANDARD, Fenvolia.cSupport.Entities.IncidentRouteMethod.ByLocationBySkill, categoryArray[1], categoryArray[2], false));
                        break;

                    case RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED:
                        e.Node.Nodes.AddRange(LoadReps(RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED, Fenvolia.cSupport.Entities.IncidentRouteMethod.ByLocationBySkill, categoryArray[2], categoryArray[1], true));
                        break;
                }
            }

            // After loading, the node opens and switches to client-side expansion. Later toggles
            // then stay on the client instead of calling back, which would append another copy of
            // the children.
            e.Node.Expanded = true;
            e.Node.ExpandMode = TreeNodeExpandMode.ClientSide;
        }

        /// <summary>
        /// Builds one child per group with available reps. When permissions are on and the current
        /// rep holds the route-by-group-only role, the query is narrowed by that rep's identifier.
        /// Each child's Category is the method and group id, such as 0:17, so its own expansion
        /// reaches the two-part branch.
        /// </summary>
        private List<RadTreeNode> LoadGroups(RoutingOption routingOption)
        {
            Fenvolia.cSupport.Data.Proxy.GroupProxyService proxyService = new Fenvolia.cSupport.Data.Proxy.GroupProxyService();
            DataSet groups;
            List<RadTreeNode> nodes = new List<RadTreeNode>();

            try
            {
                if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.PermissionsEnabled && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(this.RouteByGroupPermission))
                {
                    groups = proxyService.GetGroupsWithAvailableReps(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                }
                else
                {
                    groups = proxyService.GetGroupsWithAvailableReps();
                }
            }
            finally
            {
                // Disposed in finally so the proxy is released even when the query throws. The
                // exception then still reaches the callback.
                proxyService.Dispose();
            }

            // A result without rows gives an empty list, leaving the node with no children and no
            // placeholder, unlike LoadReps.
            if (Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(groups))
            {
                foreach (DataRow row in groups.Tables[0].Rows)
                {
                    RadTreeNode node = new RadTreeNode(row["GROUP_NAME"].ToString(), row["ID"].ToString());
                    node.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;
                    node.Category = string.Format("{0}:{1}", ((int)routingOption).ToString(), node.Value);

                    nodes.Add(node);
                }

            }

            return nodes;
        }
        /// <summary>
        /// Works like LoadGroups but for locations, reading LOCATION_NAME and applying the same
        /// route-by-group permission test. The resulting Category, such as 8:3, serves both the
        /// location rep lookup and, for location by skill, the category level.
        /// </summary>
        private List<RadTreeNode> LoadLocations(RoutingOption routingOption)
        {
            Fenvolia.cSupport.Data.Proxy.LocationProxyService proxyService = new Fenvolia.cSupport.Data.Proxy.LocationProxyService();
            DataSet locations;
            List<RadTreeNode> nodes = new List<RadTreeNode>();

            try
            {
                if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.PermissionsEnabled && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(this.RouteByGroupPermission))
                {
                    locations = proxyService.GetLocationsWithAvailableReps(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                }
                else
                {
                    locations = proxyService.GetLocationsWithAvailableReps();
                }
            }
            finally
            {
                proxyService.Dispose();
            }

            if (Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(locations))
            {
                foreach (DataRow row in locations.Tables[0].Rows)
                {
                    RadTreeNode node = new RadTreeNode(row["LOCATION_NAME"].ToString(), row["ID"].ToString());
                    node.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;
                    node.Category = string.Format("{0}:{1}", ((int)routingOption).ToString(), node.Value);

                    nodes.Add(node);
                }

            }

            return nodes;
        }
        /// <summary>
        /// Lists the selected Category together with its ancestry as children, or nothing when
        /// Category is new. For location by skill the location id is inserted, giving
        /// method:location:category such as 8:3:45. For plain skill routing it is method:category
        /// such as 6:45.
        /// </summary>
        private List<RadTreeNode> LoadCategories(RoutingOption routingOption, string locationId)
        {
            DataSet categories;
            List<RadTreeNode> nodes = new List<RadTreeNode>();

            if (Category.IsNew == false)
            {
                Fenvolia.cSupport.Data.Proxy.CategoryProxyService proxyService = new Fenvolia.cSupport.Data.Proxy.CategoryProxyService();

                try
                {
                    //get the categories ancestory
                    categories = proxyService.GetCategoryAncestory(Category.Identifier);
                }
                finally
                {
                    proxyService.Dispose();
                }

                if (Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(categories))
                {
                    foreach (DataRow row in categories.Tables[0].Rows)
                    {
                        string param = string.Empty;
                        if (routingOption == RoutingOption.BY_LOCATION_BY_SKILL_STANDARD || routingOption == RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED)
                        {
                            param = string.Format(":{0}", locationId);
                        }

                        RadTreeNode node = new RadTreeNode(row["ENTRY"].ToString(), row["ID"].ToString());
                        node.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;
                        node.Category = string.Format("{0}{1}:{2}", ((int)routingOption).ToString(), param, node.Value);

                        nodes.Add(node);
                    }


                }
            }

            return nodes;
        }
        /// <summary>
        /// Fetches candidate reps through a routing service built from the current Assignee's
        /// identifier. firstKey and secondKey carry the ids chosen in the tree and are empty for
        /// name routing. Standard routing uses the shorter overload. Both kinds narrow by the
        /// current rep when permissions are on and the route-by-group-only role applies.
        /// </summary>
        private List<RadTreeNode> LoadReps(RoutingOption routingOption, Fenvolia.cSupport.Entities.IncidentRouteMethod incidentRouteMethod, string firstKey, string secondKey, bool isLoadBalanced)
        {
            Fenvolia.cSupport.Facade.Services.IncidentRoutingService routingService =
                new Fenvolia.cSupport.Facade.Services.IncidentRoutingService(Assignee.Identifier);
            DataSet reps = null;
            List<RadTreeNode> nodes = new List<RadTreeNode>();
            bool clearWorkHistory = false;

            if (isLoadBalanced)
            {
                //brings back reps that havent been to the workitem before (clear work history)

                if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.PermissionsEnabled && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(this.RouteByGroupPermission))
                {
                    reps = routingService.GetRoutingCandidates
                        (incidentRouteMethod, true, firstKey, secondKey, WorkItem, false, Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                }
                else
                {
                    reps = routingService.GetRoutingCandidates
                        (incidentRouteMethod, true, firstKey, secondKey, WorkItem, false);
                }

                // If nobody qualifies on the first pass, the query runs again with its last flag
                // set to true, and clearWorkHistory makes the third part of every rep value 1.
                if (Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(reps) == false)
                {
                    clearWorkHistory = true;

                    //well then bring back reps (does not handle on a person who has the permission to route by group being able to pick someone outside of their group
                    if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.PermissionsEnabled && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(this.RouteByGroupPermission))
                    {
                        reps = routingService.GetRoutingCandidates
                        (incidentRouteMethod, true, firstKey, secondKey, WorkItem, true, Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                    }
                    else
                    {
                        reps = routingService.GetRoutingCandidates
                            (incidentRouteMethod, true, firstKey, secondKey, WorkItem, true);
                    }
                }
            }
            else
            {
                //brings back reps (does not handle on a person who has the permission to route by group being able to pick someone outside of their group
                if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.PermissionsEnabled && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(this.RouteByGroupPermission))
                {
                    reps = routingService.GetRoutingCandidates(incidentRouteMethod, firstKey, secondKey, Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                }
                else
                {
                    reps = routingService.GetRoutingCandidates(incidentRouteMethod, firstKey, secondKey);
                }
            }

            ConvertRepsToList(routingOption, reps, nodes, clearWorkHistory);

            // An empty result gets a single No Reps Found node whose value of -1 has none of the
            // colon parts a rep value has.
            if (nodes.Count == 0)
            {
                nodes.Add(new RadTreeNode("No Reps Found", "-1"));
            }


            return nodes;
        }
        /// <summary>
        /// Appends one leaf per row and leaves the list untouched when there are no rows. The value
        /// packs ID, ID_GROUP, the clearWorkHistory flag, the routing-comments flag and a rep id.
        /// For example, rep 12 in group 4, found on the second pass with no comments needed and
        /// same-assignee comments enabled, gives 12:4:1:0:-1.
        /// </summary>
        private void ConvertRepsToList(RoutingOption routingOption, DataSet Reps, List<RadTreeNode> nodes, bool clearWorkHistory)
        {
            if (Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(Reps))
            {
                // Evaluated once per list rather than per row, so every node gets the same flag.
                bool needRoutingComments = DetermineNeedforRoutingComments();

                // -1 stays in the value unless comments for the same assignee are turned off, in
                // which case the current rep's identifier is written instead.
                int currentRepId = -1;

                if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Routing.CommentsForSameAssigneeEnabled)
                {
                    currentRepId = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier;
                }

                foreach (DataRow row in Reps.Tables[0].Rows)
                {
                    // The suffix is settled by later checks overriding earlier ones. Group methods
                    // get none. Skill methods replace the group name with a skill level, read from
                    // SKILL_LEVEL_NAME for Standard and SKILL_LEVEL for Load Balanced. All other
                    // methods show the group name.
                    string info = string.Empty;

                    if (routingOption != RoutingOption.BY_GROUP_STANDARD && routingOption != AssigneeInfo.RoutingOption.BY_GROUP_LOAD_BALANCED)
                    {
                        info = string.Format("({0})", row["GROUP_NAME"].ToString());
                    }
                    if (routingOption == RoutingOption.BY_SKILL_STANDARD || routingOption == AssigneeInfo.RoutingOption.BY_LOCATION_BY_SKILL_STANDARD)
                    {
                        info = string.Format("({0})", row["SKILL_LEVEL_NAME"].ToString());
                    }
                    if (routingOption == RoutingOption.BY_SKILL_LOAD_BALANCED || routingOption == AssigneeInfo.RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED)
                    {
                        info = string.Format("({0})", row["SKILL_LEVEL"].ToString());
                    }

                    // With an empty suffix the text ends in a trailing space after the last name.
                    RadTreeNode node = new RadTreeNode(string.Format("{0} {1} {2}", row["FNAME"].ToString(), row["LNAME"].ToString(), info),
                        string.Format("{0}:{1}:{2}:{3}:{4}", row["ID"].ToString(), row["ID_GROUP"].ToString(), (clearWorkHistory ? "1" : "0"), (needRoutingComments ? "1" : "0"), currentRepId));

                    nodes.Add(node);
                }
            }
        }
        /// <summary>
        /// Decides from notification settings whether routing comments are needed. Problems use the
        /// system-wide NotifyOnReassignment setting, where None or Customer gives false. Other work
        /// items load the agreement named by ServiceLevelAgreement, requesting its two
        /// who-to-notify fields, so that property must be set or reading its Identifier fails.
        /// </summary>
        protected bool DetermineNeedforRoutingComments()
        {
            bool result = false;
            
            if (WorkItem is Fenvolia.cSupport.Entities.Problem == true)
            {
                //comments are not even an option so return false
                if(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Problem.NotifyOnReassignment == Fenvolia.cSupport.Entities.IncidentNotificationRecipient.None
                    || Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Problem.NotifyOnReassignment == Fenvolia.cSupport.Entities.IncidentNotificationRecipient.Customer)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan =
                    new Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan(false);

                loadSpan.IncidentRouteWhoToNotify.Load = true;
                loadSpan.ChangeReassignmentWhoToNotify.Load = true;

                Fenvolia.cSupport.Entities.ServiceLevelAgreement sla = Fenvolia.cSupport.Services.ServiceLevelAgreementService.Get(ServiceLevelAgreement.Identifier, loadSpan);

                // Changes read the change reassignment setting and everything else reads the
                // incident route setting. The enum is compared as an int: 0 or 2 gives false and
                // any other value gives true.
                int whoToNotify = WorkItem is Fenvolia.cSupport.Entities.Change ? (int)sla.ChangeReassignmentWhoToNotify : (int)sla.IncidentRouteWhoToNotify;

                if (whoToNotify == 0 || whoToNotify == 2)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }
    }
}

/*
 * Builds a Telerik tree of saved queries under three root branches: index 0 for favorites, 1 for
 * queries by other authors and 2 for queries by the current representative. The tree is shown
 * either as a standalone manager tree or inside a combo box dropdown as a picker. On the first
 * request Page_Load calls RenderStart, which loads queries and passes them to AddNodeToTreeView.
 * Page_Load then restores the selection and shows or hides the manager links from lowercase string
 * attributes stored on each node. The link handlers read those same attributes back to redirect,
 * delete or enable queries and to patch the web cache. A hidden field carries the selected query
 * identifier between the client script, the postback handlers and SelectedQuery.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using mivaTix.Framework.Web;
using Telerik.Web.UI;
using Proxy = Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine
{
    /// <summary>
    /// The PickerType set in QueryPickerType picks the tree and the links: Manager uses the
    /// standalone tree with management links, and every other type uses the tree inside the combo
    /// box's first item.
    /// </summary>
    public class QueryPicker : UserControl
    {
        /// <summary>  
        /// Identifies how this control will behave
        /// </summary>
        public enum PickerType { Viewer, Manager, Designer, ComponentPicker }

        #region Controls
        /// <summary>
        /// Shown only outside Manager mode; RenderStart toggles it against uxPanel_QueryManager.
        /// </summary>
        protected Panel uxPanel_QuerySelector;
        /// <summary>
        /// Its first item holds a nested tree with the same ID as the standalone tree, and
        /// QueryTree finds it there when not in Manager mode.
        /// </summary>
        protected RadComboBox uxRadComboBox_Queries;
        protected HtmlGenericControl uxDiv_DesignerEditQuery;
        protected LinkButton uxLinkButton_DesignerEditQuery;
        protected Panel uxPanel_QueryManager;
        protected UpdatePanel uxUpdatePanel;
        protected HtmlGenericControl uxDiv_NewQuery;
        protected LinkButton uxLinkButton_NewQuery;
        protected HtmlGenericControl uxDiv_EditQuery;
        protected LinkButton uxLinkButton_EditQuery;
        protected HtmlGenericControl uxDiv_CopyQuery;
        protected LinkButton uxLinkButton_CopyQuery;
        protected HtmlGenericControl uxDiv_EnableQuery;
        protected LinkButton uxLinkButton_EnableQuery;
        protected HtmlGenericControl uxDiv_DisableQuery;
        protected LinkButton uxLinkButton_DisableQuery;
        protected HtmlGenericControl uxDiv_DeleteQuery;
        protected LinkButton uxLinkButton_DeleteQuery;
        /// <summary>
        /// The standalone tree, returned by QueryTree only in Manager mode, though the delete,
        /// enable and SetSelectedQuery code works on it directly.
        /// </summary>
        protected RadTreeView uxRadTreeView_Queries;
        protected Label uxLabel_Asterisk;
        /// <summary>
        /// Holds the identifier of the selected query, set by the client click script, the node
        /// click handler and SelectedQuery.
        /// </summary>
        protected HiddenField uxHiddenField_SelectedQuery;
        #endregion

        #region Event Handlers
        #region SelectedValueChanged

        /// <summary>
        /// Raised by uxRadTreeView_NodeClick, and by SetSelectedQuery through that handler, before
        /// the combo text and hidden field are updated.
        /// </summary>
        public event RadTreeViewEventHandler SelectedValueChanged;

        #endregion

        #region DeletedWithAssociatedCharts

        /// <summary>
        /// Raised once after a delete in which at least one removed query had associated charts;
        /// the sender is a new object, not this control.
        /// </summary>
        public event EventHandler DeletedWithAssociatedCharts;
        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Zero means unset; Page_Load may then take it from the PortalId query string. It also
        /// suffixes the client function names and the script key.
        /// </summary>
        private int _portalId;
        public int PortalId
        {
            get { return this._portalId; }
            set { this._portalId = value; }
        }

        /// <summary>
        /// Sets server-side Visible on five link divs but not on the edit div, so hidden ones are
        /// not rendered at all and the display styles set in Page_Load no longer matter.
        /// </summary>
        public bool ShowManagerLinks
        {
            set
            {
                this.uxDiv_NewQuery.Visible = this.uxDiv_CopyQuery.Visible = this.uxDiv_EnableQuery.Visible = this.uxDiv_DisableQuery.Visible = this.uxDiv_DeleteQuery.Visible = value;
            }
        }

        private bool allowManagerPostback = false;
        public bool AllowManagerPostback
        {
            get { return this.allowManagerPostback; }
            set 
            { 
                this.allowManagerPostback = value;
                // Each assignment of true attaches the server node click handler to the standalone
                // tree, so clicks there that post back raise SelectedValueChanged.
                if (this.allowManagerPostback)
                {
                    this.uxRadTreeView_Queries.NodeClick += new RadTreeViewEventHandler(uxRadTreeView_NodeClick);
                }
            }
        }

        private PickerType _queryPickerType;
        public PickerType QueryPickerType
        {
            get { return _queryPickerType; }
            set { _queryPickerType = value; }
        }

        private bool IsManager
        {
            get { return QueryPickerType == PickerType.Manager; }
        }

        private bool IsDesigner
        {
            get { return QueryPickerType == PickerType.Designer; }
        }

        private string _folderImageUrl;
        /// <summary>
        /// Resolved relative to this control on first use and kept for the life of the instance;
        /// the open-folder variant below works the same way.
        /// </summary>
        private string FolderImageUrl
        {
            get
            {
                if (_folderImageUrl == null)
                {
                    _folderImageUrl = this.ResolveUrl("../../Images/folder.gif");
                }
                return _folderImageUrl;
            }
        }

        private string _openFolderImageUrl;
        private string OpenFolderImageUrl
        {
            get
            {
                if (_openFolderImageUrl == null)
                {
                    _openFolderImageUrl = this.ResolveUrl("../../Images/folder_open.gif");
                }
                return _openFolderImageUrl;
            }
        }

        private RadTreeView _queryTree;
        /// <summary>
        /// Identify which query tree to use
        /// </summary>
        public RadTreeView QueryTree
        {
            get
            {
                if (_queryTree == null)
                {
                    // Chosen and cached on first access, so QueryPickerType must be set before
                    // anything reads QueryTree or the wrong tree stays in use for the request.
                    _queryTree = IsManager ?
                        uxRadTreeView_Queries : this.uxRadComboBox_Queries.Items[0].FindControl("uxRadTreeView_Queries") as RadTreeView;
                }
                return _queryTree;
            }
        }
        #endregion

        #region Event Methods
        protected override void OnInit(EventArgs e)
        {
            // The stylesheet link is inserted into the page head, so a head without runat="server"
            // cannot take it.
            if (this.Page.Header == null) throw new Exception("The head tag of the page must have runat=\"server\"");
            //Add the link to the stylesheet
            LiteralControl stylesheetLink = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", ResolveUrl("QueryPicker.ascx.css"), Environment.NewLine));
            // Inserted at position 0, so stylesheets added later in the head come after it and win
            // any rule of equal specificity.
            this.Page.Header.Controls.AddAt(0, stylesheetLink);
            base.OnInit(e);
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Registered once per page, so several pickers on one page share one include.
            if(!this.Page.ClientScript.IsClientScriptIncludeRegistered("QueryPickerJavascript"))
            {
                this.Page.ClientScript.RegisterClientScriptInclude("QueryPickerJavascript",this.ResolveClientUrl("~/Desktop/UserControls/QueryEngine/QueryPicker.ascx.js"));
            }
            // Reapplied on every request: the new-query link is shown only to representatives in
            // the View_Author role.
            this.uxDiv_NewQuery.Style[HtmlTextWriterStyle.Display] = Proxy.CurrentRepProxyService.IsInRole(AccessRoleTypes.View_Author) ? "inline" : "none";
            // RenderStart builds the nodes only on the first request. On later postbacks the tree
            // is rebuilt here only through SetSelectedQuery when a node is missing.
            if (!this.IsPostBack)
            {
                RenderStart();
                
                // Outside Manager mode, a SelectedQuery set by the host before Load is selected,
                // its folders are expanded and its text is copied into the combo box. A value with
                // no matching node is left unselected.
                if (!this.IsManager && !string.IsNullOrEmpty(this.SelectedQuery))
                {
                    RadTreeNode node = this.QueryTree.FindNodeByValue(this.SelectedQuery);
                    if (node != null)
                    {
                        node.Selected = true;
                        node.ExpandParentNodes();
                        this.uxRadComboBox_Queries.SelectedItem.Text = node.Text;
                    }
                }

                if (this.QueryPickerType == PickerType.ComponentPicker)
                {
                    // The component picker uses a fixed 140 pixel height for both the combo box
                    // and its nested tree.
                    this.QueryTree.Height = this.uxRadComboBox_Queries.Height = Unit.Pixel(140);
                }

                // In Manager mode an ID query string value preselects that query, for example
                // ?ID=42 selects the node whose value is "42".
                if (this.IsManager && !string.IsNullOrEmpty(this.Page.Request.QueryString["ID"]))
                {
                    RadTreeNode node = this.QueryTree.FindNodeByValue(this.Page.Request.QueryString["ID"]);
                    if (node != null)
                    {
                        node.Selected = true;
                        node.ExpandParentNodes();
                    }
                }
            }

            // Runs on every request, so the links always follow the current selection. bool.Parse
            // throws if a read attribute is missing, which is why the designer path reads only
            // "edit".
            if (this.IsManager || this.IsDesigner)
            {
                if (this.QueryTree.SelectedNodes.Count > 0)
               {
                    // A single selected leaf uses its own attributes directly. A folder or a
                    // multi-selection falls through to the aggregate below.
                    if (this.QueryTree.SelectedNodes.Count == 1 && this.QueryTree.SelectedNode.Nodes.Count == 0)
                    {
                        if (!this.IsDesigner)
                        {
                            this.uxDiv_EditQuery.Style[HtmlTextWriterStyle.Display] = bool.Parse(this.QueryTree.SelectedNode.Attributes["edit"]) ? "inline" : "none";
                            // Enable is offered only for a disabled query that is editable or
                            // marked IsShipping; Disable is the same test for an enabled query.
                            this.uxDiv_EnableQuery.Style[HtmlTextWriterStyle.Display] = (bool.Parse(this.QueryTree.SelectedNode.Attributes["edit"]) || bool.Parse(this.QueryTree.SelectedNode.Attributes["IsShipping"])) && !bool.Parse(this.QueryTree.SelectedNode.Attributes["enabled"]) ? "inline" : "none";
                            this.uxDiv_DisableQuery.Style[HtmlTextWriterStyle.Display] = (bool.Parse(this.QueryTree.SelectedNode.Attributes["edit"]) || bool.Parse(this.QueryTree.SelectedNode.Attributes["IsShipping"])) && bool.Parse(this.QueryTree.SelectedNode.Attributes["enabled"])  ? "inline" : "none";
                            this.uxDiv_DeleteQuery.Style[HtmlTextWriterStyle.Display] = bool.Parse(this.QueryTree.SelectedNode.Attributes["delete"]) ? "inline" : "none";
                            this.uxDiv_CopyQuery.Style[HtmlTextWriterStyle.Display] = bool.Parse(this.QueryTree.SelectedNode.Attributes["copy"]) ? "inline" : "none";
                        }
                        else
                        {
                            //Designer
                            this.uxDiv_DesignerEditQuery.Style[HtmlTextWriterStyle.Display] = bool.Parse(this.QueryTree.SelectedNode.Attributes["edit"]) ? "inline" : "none";                            
                        }
                    }
                    else
                    {
                        // Each flag becomes true if any selected non-folder node grants it. For
                        // example, node A has delete "true" and edit "false", and node B has edit
                        // "true". Then Enable, Disable and Delete are shown, while Edit and Copy
                        // stay hidden.
                        bool edit = false, copy = false, delete = false, shipping = false;
                        foreach (RadTreeNode node in this.QueryTree.SelectedNodes )
                        {
                            // Folders carry no permission attributes, and designer nodes carry
                            // only "edit", so both are skipped and the flags stay false.
                            if (node.Category != "folder" && !this.IsDesigner)
                            {
                                if (!edit)
                                {
                                    edit = bool.Parse(node.Attributes["edit"]);
                                }
                                if (!copy)
                                {
                                    copy = bool.Parse(node.Attributes["copy"]);
                                }
                                if (!delete)
                                {
                                    delete = bool.Parse(node.Attributes["delete"]);
                                }
                                if (!shipping)
                                {
                                    shipping = bool.Parse(node.Attributes["IsShipping"]);
                                }

                                //No need to keep looping
                                if (copy && edit && delete && shipping)
                                {
                                    break;
                                }
                            }
                        }						
                        // Edit works on one query only, so both edit links are hidden for any
                        // multi-selection or folder.
                        this.uxDiv_EditQuery.Style[HtmlTextWriterStyle.Display] = "none";
                        this.uxDiv_DesignerEditQuery.Style[HtmlTextWriterStyle.Display] = "none";
                        if (!this.IsDesigner)
                        {
                            // A mixed selection may hold enabled and disabled queries, so Enable
                            // and Disable are shown or hidden together.
                            this.uxDiv_EnableQuery.Style[HtmlTextWriterStyle.Display] = this.uxDiv_DisableQuery.Style[HtmlTextWriterStyle.Display] = (edit || shipping) && !this.IsDesigner ? "inline" : "none";
                            this.uxDiv_DeleteQuery.Style[HtmlTextWriterStyle.Display] = delete && !this.IsDesigner ? "inline" : "none";
                            this.uxDiv_CopyQuery.Style[HtmlTextWriterStyle.Display] = "none";
                        }
                    }
                }
            }

            // With no PortalId from the host, a positive PortalId in the query string turns on the
            // custom script. For example, ?PortalId=7 yields queryNodeClicking_7. A value that is
            // not an integer makes int.Parse throw, and zero or an absent value leaves no client
            // handlers assigned here.
            if (this.PortalId == 0)
            {
                //Reports and ReportPart are able to overwrite the Javascript for these comboboxes if we use a PortalId parameter in the Url
                if (!string.IsNullOrEmpty(this.Request.QueryString["PortalId"]) && int.Parse(this.Request.QueryString["PortalId"]) > 0)
                {
                    this.PortalId = int.Parse(this.Request.QueryString["PortalId"]);
                    RenderJavascript();
                }
            }
            else //Only person affected so far should be the Home workspace, that is from a legacy control library I can't modify
            {
                // A PortalId set by the host always gets the custom script.
                RenderJavascript();
            }
        }

        /// <summary>
        /// Empties the children of the first three root nodes, so the tree markup must provide at
        /// least three roots. It then reloads every query for the current representative, so it can
        /// be called again to rebuild the tree, as SetSelectedQuery does.
        /// </summary>
        public void RenderStart()
        {
            this.QueryTree.Nodes[0].Nodes.Clear();
            this.QueryTree.Nodes[1].Nodes.Clear();
            this.QueryTree.Nodes[2].Nodes.Clear();

            this.uxPanel_QueryManager.Visible = this.IsManager;
            this.uxPanel_QuerySelector.Visible = !this.IsManager;
            // The span flags the query fields that AddNodeToTreeView reads to build, group and
            // label the nodes.
            QueryLoadSpan span = new QueryLoadSpan(false);

            //Special case for datasource loading
            span.Author.Load = true;
            span.IsCustom.Load = true;
            span.DisplayName.Load = true;
            span.Module.Load = true;
            span.Enabled.Load = true;
            span.SupportRepresentativesWithAccess.Load = true;
            span.GroupsWithAccess.Load = true;
            span.TeamQuery.Load = true;
            span.AssociatedCharts.Load = true;
            span.AssociatedAlerts.Load = true;
            span.Subfolder.Load = true;
            this.AddNodeToTreeView(QueryCollectionService.Get(span, Proxy.CurrentRepProxyService.SupportRepresentative));


            if (!this.IsPostBack)
            {
                if (this.IsManager)
                {
                    // On the first request the manager tree drops the root whose value is "0", if
                    // there is one.
                    RadTreeNode firstNode = this.QueryTree.Nodes.FindNodeByValue("0");
                    if (firstNode != null)
                    {
                        this.QueryTree.Nodes.Remove(firstNode);
                    }
                }
            }

            // Reselects the query held in the hidden field. When no node matches, FindNodeByValue
            // returns null, and the empty catch lets the tree render with nothing selected.
            if (!string.IsNullOrEmpty(this.uxHiddenField_SelectedQuery.Value))
            {
                try
                {
                    this.QueryTree.FindNodeByValue(this.uxHiddenField_SelectedQuery.Value).Selected = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Emits client functions whose names end in PortalId and wires the nested tree and the
        /// combo box to them. This lets pickers for different portals sit on one page without their
        /// functions colliding.
        /// </summary>
        private void RenderJavascript()
        {
            StringBuilder sb = new StringBuilder();
            
			// Doubled braces in AppendFormat produce literal JavaScript braces, and single ones
			// are placeholders. This opening brace is closed by the string appended three steps
			// below.
			sb.AppendFormat("function queryNodeClicking_{0}(sender, args){{",PortalId);

            sb.AppendFormat("var comboBox = $find('{0}');{1}var node = args.get_node();", this.uxRadComboBox_Queries.ClientID, Environment.NewLine);

            //If it's a folder don't do anything, only allow this to be selectable when it's for the manager
            sb.AppendFormat(@"if (node.get_category() != null) {{
                    node.set_expanded(!node.get_expanded());
                    args.set_cancel(true);
                    StopPropagation_{0}();
                    return;
                }}",PortalId);

			// Clicking the query that is already in the hidden field cancels the click, so no
			// selection change happens.
			sb.AppendFormat(@"if ($('#{0}').val() == node.get_value()) {{
                    args.set_cancel(true);
                    StopPropagation_{1};
                    return;
                }}",uxHiddenField_SelectedQuery.ClientID,PortalId);
            
            // For a new query, the client copies its text into the combo box and its value into
            // the hidden field, then closes the dropdown. SelectedQuery reads this value on the
            // next postback.
            sb.AppendFormat(@"comboBox.set_text(node.get_text());
                    $('#{0}').val(node.get_value());
                    comboBox.hideDropDown();
                }}",uxHiddenField_SelectedQuery.ClientID);            

            // Closing the dropdown is cancelled when the event target has an ancestor whose id is
            // the combo ClientID plus "_DropDown", so clicks inside the tree keep it open.
            // StopPropagation falls back to window.event when no event is passed and sets
            // cancelBubble.
            sb.AppendFormat(@"function queryClientDropDownClosing_{0}(sender, args) {{
                    if (args.get_domEvent() != null && queryIsChildOfComboBox_{0}(args.get_domEvent().target)) {{
                        args.set_cancel(true);
                    }}
                }}

                function queryIsChildOfComboBox_{0}(target) {{
                    while (target) {{
                        if (target.id == '{1}' + '_DropDown') {{
                            return true;
                        }}
                        target = target.parentNode;
                    }}
                    return false;
                }}
        
                function StopPropagation_{0}(e)
                {{
                     if(!e)
                     {{
                        e = window.event;
                     }}
                     e.cancelBubble = true;
                }}

                ",PortalId,this.uxRadComboBox_Queries.ClientID);

            // The key includes PortalId, so each portal's script block is registered once. Passing
            // true makes ScriptManager add the script tags, and registering through ScriptManager
            // also covers partial postbacks.
            ScriptManager.RegisterClientScriptBlock(this.Page, this.Page.GetType(),string.Format("queryComboBoxMethods_{0}",PortalId), sb.ToString(), true);

            // These names must match the functions emitted above, including the PortalId suffix.
            this.QueryTree.OnClientNodeClicking = string.Format("queryNodeClicking_{0}",PortalId);
            uxRadComboBox_Queries.OnClientDropDownClosing = string.Format("queryClientDropDownClosing_{0}",PortalId);
        }

        /// <summary>
        /// Places each query under root 1 or 2 in a module folder and an optional subfolder, and
        /// copies favorites under root 0 outside Manager mode. In Manager mode it also stores
        /// permission attributes, and only nodes the user can act on are added.
        /// </summary>
        private void AddNodeToTreeView(QueryCollection queries)
        {
            bool edit = false;
            bool copy = false;
            bool delete = false;
            foreach (var query in queries)
            {
                // Reset for each query so flags from the previous query do not carry over,
                // especially outside the Manager and Designer branches, which leave them false.
                edit = copy = delete = false;
                // Outside Manager mode, disabled queries and queries without permission are
                // skipped. The manager lists them all, subject to the action filter further down.
                bool permission = QueryService.HasPermission(query, Proxy.CurrentRepProxyService.SupportRepresentative);
                
                //Either they are viewing it from the manager, 
                //Or it is enabled and they have permission
                if (!this.IsManager && (!query.Enabled || permission == false))
                {
                    continue;
                }

                //We only have to do one check if a Sales Rep it will be a Favorite so check the favorite folder, Shipping will only exist for designer and manager, and QBA0 should always exist
                if (QueryTree.FindNodeByValue(query.Identifier.ToString()) == null)
                {
                    // An asterisk marks queries with charts or alerts in Manager and
                    // ComponentPicker modes. For example, "Sales" with one associated alert
                    // becomes "Sales*", and favorite copies and AddFavoriteView reuse this text.
                    RadTreeNode node = new RadTreeNode(string.Format("{0}{1}", query.DisplayName, (this.IsManager || this.QueryPickerType == PickerType.ComponentPicker) && (query.AssociatedCharts.Count > 0 || query.AssociatedAlerts.Count > 0) ? "*" : string.Empty), query.Identifier.ToString());
                    // Names the design page the edit and copy handlers redirect to: DesignCustom
                    // for custom queries and Design otherwise.
                    node.Attributes["DesignPage"] = query.IsCustom ? "DesignCustom" : "Design";
                    RadTreeNode parent = null;

                    // Queries authored by the current representative go under root 2, and all
                    // others under root 1.
                    int folderIndex = query.Author.Identifier == Proxy.CurrentRepProxyService.SupportRepresentative.Identifier ? 2 : 1;
                    if (!this.IsManager)
                    {
                        // Only non-manager nodes are set to post back when clicked.
                        node.PostBack = true;
                    }

                    //Overwrite the module with just custom so they can see more specific areas for custom queries
                    string module = query.IsCustom ? "Custom" : query.Module.ToString();

                    // Looked up by value among the chosen root's children. It stays null when this
                    // module has no folder yet and is created below only if the node is added.
                    parent = QueryTree.Nodes[folderIndex].Nodes.FindNodeByValue(module);

                    //This logic was originally written to stay true to the original picker, but if they are not a part of the manager, we don't need to 
                    //calculate this edit permission logic
                    if (this.IsManager)
                    {
                        //They will only see this item in the manager if they have access, and that means that they can edit it only if they authored it or they a CAM or above
                        edit = !query.Author.IsNew && permission && (folderIndex == 2 || folderIndex == 1 && query.IsShared && Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Edit_Shared));
                        //You should be able to copy anything as long as it's not a shared custom query, unless you are CAM or above
                        copy = permission && Proxy.CurrentRepProxyService.IsInRole(AccessRoleTypes.View_Author) && (!query.IsCustom || Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Create_Custom));
                        //You should only be able to delete if you are the author and it's not a shared one, or a CAM or Higher and it's a shared one
                        delete = !query.Author.IsNew && ((folderIndex == 2 && !query.IsShared && Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Delete_Private)) || (query.IsShared && Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Delete_Shared)));
                        // Stored as lowercase "true"/"false" strings, which bool.Parse accepts
                        // when Page_Load and the handlers read them back. For example, a query by
                        // someone else that is not shared gets edit "false". The same query gets
                        // delete "true" only if it is shared and the user holds
                        // View_Delete_Shared.
                        node.Attributes["edit"] = edit.ToString().ToLower();
                        node.Attributes["copy"] = copy.ToString().ToLower();
                        node.Attributes["delete"] = delete.ToString().ToLower();
                        node.Attributes["enabled"] = query.Enabled.ToString().ToLower();
                        // IsShipping marks queries whose author IsNew when the user holds
                        // View_Edit_Shared; Enable and Disable then apply to them even without
                        // edit.
                        node.Attributes["IsShipping"] = (query.Author.IsNew && Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Edit_Shared)).ToString().ToLower();
                        // The CSS class shows the enabled state and is switched in
                        // UpdateSelectedQueries when the state changes.
                        node.CssClass = query.Enabled ?  "enabledView" : "disabledView";
                    }
                    //If we are viewing this from the design menu, we don't have the same permissions as in the manager, we can only edit if they authored it or it's shared and they meet the permissions
                    else if (this.IsDesigner)
                    {
                        //They will only see this item in the manager if they have access, and that means that they can edit it only if they authored it or they a CAM or above
                        edit = !query.Author.IsNew && permission && (folderIndex == 2 || folderIndex == 1 && query.IsShared && Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Edit_Shared));
                        // The designer stores only "edit", using the same rule as the manager, and
                        // Page_Load reads only that attribute in Designer mode.
                        node.Attributes["edit"] = edit.ToString().ToLower();
                    }
                    //In the manager the node is only added when the user can act on it
                    if (!this.IsManager || edit || delete || copy)
                    {
                        // The module folder is created only when a node is actually added, so the
                        // manager never shows an empty module folder.
                        if (parent == null)
                        {
                            //create the parent of the query if it does not exist, so we can being adding to it all of the children
                            RadTreeNode newNode = new RadTreeNode(module, module);
                            newNode.Category = "folder";
                            newNode.ImageUrl = this.FolderImageUrl;
                            newNode.ExpandedImageUrl = newNode.SelectedImageUrl = this.OpenFolderImageUrl;
                            this.QueryTree.Nodes[folderIndex].Nodes.Add(newNode);
                            parent = newNode;
                        }

                        // Subfolders are matched by text within the module folder and created on
                        // first use.
                        if (!string.IsNullOrEmpty(query.Subfolder))
                        {
                            var subFolderNode = parent.Nodes.FindNodeByText(query.Subfolder);
                            if (subFolderNode == null)
                            {
                                RadTreeNode subFolder = new RadTreeNode(query.Subfolder, query.Subfolder);
                                subFolder.Category = "folder";
                                subFolder.ImageUrl = this.FolderImageUrl;
                                subFolder.ExpandedImageUrl = subFolder.SelectedImageUrl = this.OpenFolderImageUrl;
                                parent.Nodes.Add(subFolder);
                                subFolderNode = subFolder;
                            }
                            subFolderNode.Nodes.Add(node);
                        }
                        else
                        {
                            parent.Nodes.Add(node);
                        }
                    }

                    // Favorites get a second node under root 0, built the same way but with module
                    // folders matched by text rather than value.
                    if (!this.IsManager && Proxy.CurrentRepProxyService.SupportRepresentative.FavoriteQueries.Contains(query))
                    {
                        RadTreeNode favoriteParent = QueryTree.Nodes[0].Nodes.FindNodeByText(module);
                        if (favoriteParent == null)
                        {
                            //create the parent of the query if it does not exist, so we can being adding to it all of the children
                            RadTreeNode newNode = new RadTreeNode(module, module);
                            newNode.Category = "folder";
                            newNode.ImageUrl = this.FolderImageUrl;
                            newNode.ExpandedImageUrl = newNode.SelectedImageUrl = this.OpenFolderImageUrl;
                            this.QueryTree.Nodes[0].Nodes.Add(newNode);
                            favoriteParent = newNode;
                        }

                        // A node has a single parent, so the favorite is a new node with the same
                        // text and value. In Designer mode the copy also gets the attributes that
                        // Page_Load and the edit handlers read.
                        RadTreeNode fn = new RadTreeNode(node.Text, node.Value);
                        if (this.IsDesigner)
                        {
                            fn.Attributes["edit"] = edit.ToString().ToLower();
                            fn.Attributes["DesignPage"] = query.IsCustom ? "DesignCustom" : "Design";
                        }

                        if (!string.IsNullOrEmpty(query.Subfolder))
                        {
                            var subFolderNode = favoriteParent.Nodes.FindNodeByText(query.Subfolder);
                            if (subFolderNode == null)
                            {
                                RadTreeNode subFolder = new RadTreeNode(query.Subfolder, query.Subfolder);
                                subFolder.Category = "folder";
                                subFolder.ImageUrl = this.FolderImageUrl;
                                subFolder.ExpandedImageUrl = subFolder.SelectedImageUrl = this.OpenFolderImageUrl;
                                favoriteParent.Nodes.Add(subFolder);
                                subFolderNode = subFolder;
                            }
                            subFolderNode.Nodes.Add(fn);
                        }
                        else
                        {
                            favoriteParent.Nodes.Add(fn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscribers run before the combo text and hidden field are set here, so during the event
        /// the hidden field still holds whatever value it had before this handler.
        /// </summary>
        protected void uxRadTreeView_NodeClick(object sender, RadTreeNodeEventArgs e)
        {
            if (this.SelectedValueChanged != null)
            {
                SelectedValueChanged(sender, e);
            }
            this.uxRadComboBox_Queries.SelectedItem.Text = e.Node.Text;
            this.uxHiddenField_SelectedQuery.Value = e.Node.Value;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Reapplies the identifier already held in the hidden field, for example after the host
        /// changes what the tree should contain.
        /// </summary>
        public void SetSelectedQuery()
        {
            SetSelectedQuery(this.uxHiddenField_SelectedQuery.Value);
        }

        /// <summary>
        /// Clears the standalone tree's selection and looks up the node. Permission comes from
        /// whether the current representative's query collection contains a Query built from the
        /// identifier, and a value that is not an integer makes int.Parse throw.
        /// </summary>
        public void SetSelectedQuery(string query)
        {
            this.uxRadTreeView_Queries.ClearSelectedNodes();
            RadTreeNode node = !string.IsNullOrEmpty(query) ? QueryTree.FindNodeByValue(query) : null;
            var items = QueryCollectionService.Get(new QueryLoadSpan(false), Proxy.CurrentRepProxyService.SupportRepresentative);
            bool hasPermission = !string.IsNullOrEmpty(query) ? items.Contains(new Query(int.Parse(query))) : false;

            //If the node wasn't found - it may be because they are a part of the import group for this
            //portal's client and the client was changed.  Re-do the nodes.
            if (node == null)
            {
                // A missing node makes the whole tree rebuild through RenderStart before the
                // second lookup.
                this.RenderStart();
            }

            // After the rebuild the node is searched again only when permission was found. Without
            // permission nothing is selected, even if the node now exists.
            if (node == null)
            {
                if (hasPermission)
                {
                    node = !string.IsNullOrEmpty(query) ? QueryTree.FindNodeByValue(query) : null;
                }
            }
            //Only if they have permission to it
            if (node != null)
            {
                if(hasPermission)
                {
                    node.Selected = true;
                    node.ExpandParentNodes();
                    // Runs the node click handler as if the user had clicked, raising
                    // SelectedValueChanged and syncing the combo text and hidden field.
                    this.uxRadTreeView_NodeClick(this.uxRadTreeView_Queries, new RadTreeNodeEventArgs(node));
                }
            }
        }

        /// <summary>
        /// Copies the selected node's path under the favorites root. For example,
        /// "Shared|Sales|Monthly totals" skips the first segment, finds or creates folder "Sales",
        /// then finds or creates leaf "Monthly totals" with the selected value. Segments are
        /// matched by text, so an existing leaf with the same text is reused, not duplicated.
        /// </summary>
        public void AddFavoriteView()
        {
            string[] nodes = QueryTree.SelectedNode.GetFullPath("|").Split('|');

            RadTreeNode parent = QueryTree.Nodes[0];

            for (int i = 1; i < nodes.Length; i++)
            {
                RadTreeNode node = parent.Nodes.FindNodeByText(nodes[i]);
                if (node == null)
                {
                    RadTreeNode newNode = new RadTreeNode(nodes[i],nodes[i]);
                    // Every segment except the last becomes a folder, and only the last one gets
                    // the selected query's value.
                    if (i < nodes.Length - 1)
                    {
                        newNode.Category = "folder";
                        newNode.ImageUrl = this.FolderImageUrl;
                        newNode.ExpandedImageUrl = newNode.SelectedImageUrl = this.OpenFolderImageUrl;
                    }
                    else
                    {
                        newNode.Value = QueryTree.SelectedValue;
                    }

                    parent.Nodes.Add(newNode);
                    node = newNode;
                }
                parent = node;
            }

            // After collapsing, the selection moves from the original node to the favorite, and
            // its parents are expanded so it is visible.
            QueryTree.CollapseAllNodes();

            QueryTree.SelectedNode.Selected = false;
            //Scroll to the top of the tree, so we can see the view we just favorited
            parent.Selected = true;
            parent.ExpandParentNodes();
        }

        /// <summary>
        /// Starts at the first node with the selected value and walks up its parents. It removes
        /// each node that has no children, has a parent and whose value is not "-1". For example, a
        /// favorite leaf alone in its "Sales" folder is removed, then the now-empty folder, while
        /// the root is kept because it has no parent.
        /// </summary>
        public void RemoveFavoriteView()
        {
            string selectedValue = QueryTree.SelectedNode.Value;
            RadTreeNode node = QueryTree.FindNodeByValue(selectedValue);
            RadTreeNode parent = null;
            while (node != null)
            {
                parent = node.ParentNode;
                if (node.Nodes.Count == 0 && node.Value != "-1" && parent != null)
                {
                    //If we got this node, but the value we have selected does not exist
                    node.ParentNode.Nodes.Remove(node);
                }
                node = parent;
            }

            // Looked up again because the node found first may have been removed by the walk
            // above.
            RadTreeNode selectedNode = QueryTree.FindNodeByValue(selectedValue);

            QueryTree.CollapseAllNodes();

            selectedNode.Selected = true;

            selectedNode.ExpandParentNodes();
        }
        #endregion

        #region Manager button clicked methods
        //These methods are called from the manager buttons
        protected void uxLinkButton_EditQuery_Click(object sender, EventArgs e)
        {
            // In Designer mode the design page opens in a new window with EditFromDesigner.
            // Otherwise the browser is redirected with Edit, and passing true ends the current
            // response.
            if (this.IsDesigner)
            {
                ScriptManager.RegisterClientScriptBlock(this.Page, this.Page.GetType(), "editFromDesigner", string.Format("window.open('{0}?EditFromDesigner={1}')", this.ResolveUrl(string.Format("~/Desktop/TabbedPages/QueryEngine/{0}.aspx", QueryTree.SelectedNode.Attributes["DesignPage"])), QueryTree.SelectedNode.Value), true);
                return;
            }
            //This works in this scenario if we aren't in an editor
            Response.Redirect(string.Format("{0}?Edit={1}", this.ResolveUrl(string.Format("~/Desktop/TabbedPages/QueryEngine/{0}.aspx", QueryTree.SelectedNode.Attributes["DesignPage"])), QueryTree.SelectedNode.Value),true);
        }


        /// <summary>
        /// Same behaviour as the edit link, bound to the designer's own edit link.
        /// </summary>
        protected void uxLinkButton_DesignerEditQuery_Click(object sender, EventArgs e)
        {
            if (this.IsDesigner)
            {
                ScriptManager.RegisterClientScriptBlock(this.Page, this.Page.GetType(), "editFromDesigner", string.Format("window.open('{0}?EditFromDesigner={1}')", this.ResolveUrl(string.Format("~/Desktop/TabbedPages/QueryEngine/{0}.aspx", QueryTree.SelectedNode.Attributes["DesignPage"])), QueryTree.SelectedNode.Value), true);
                return;
            }
            //This works in this scenario if we aren't in an editor
            Response.Redirect(string.Format("{0}?Edit={1}", this.ResolveUrl(string.Format("~/Desktop/TabbedPages/QueryEngine/{0}.aspx", QueryTree.SelectedNode.Attributes["DesignPage"])), QueryTree.SelectedNode.Value), true);
        }


        /// <summary>
        /// Redirects to the design page named by the node's DesignPage attribute with Copy set to
        /// the query identifier, ending the response.
        /// </summary>
        protected void uxLinkButton_CopyQuery_Click(object sender, EventArgs e)
        {
            Response.Redirect(string.Format("{0}?Copy={1}", this.ResolveUrl(string.Format("~/Desktop/TabbedPages/QueryEngine/{0}.aspx", QueryTree.SelectedNode.Attributes["DesignPage"])), QueryTree.SelectedNode.Value), true);
        }

        protected void uxLinkButton_DeleteQuery_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedNodes();
        }

        protected void uxLinkButton_EnableQuery_Click(object sender, EventArgs e)
        {
            this.UpdateSelectedQueries(true);
        }

        protected void uxLinkButton_DisableQuery_Click(object sender, EventArgs e)
        {
            this.UpdateSelectedQueries(false);
        }

        /// <summary>
        /// Deletes each selected non-folder node whose "delete" attribute is "true". Each query is
        /// reloaded with charts so the event can be raised, deleted through QueryService and
        /// evicted from the cache by its CacheKey.
        /// </summary>
        private void DeleteSelectedNodes()
        {
            List<RadTreeNode> nodesToRemove = new List<RadTreeNode>();
            bool hasAssociatedCharts = false;
            QueryLoadSpan ls = new QueryLoadSpan(false);
            ls.IsCustom.Load = true;
            ls.ViewName.Load = true;
            ls.AssociatedCharts.Load = true;
            Query q = new Query();
            foreach (RadTreeNode node in this.uxRadTreeView_Queries.SelectedNodes)
            {
                if (node.Category != "folder" && bool.Parse(node.Attributes["delete"]))
                {
                    q = QueryService.Get(int.Parse(node.Value), ls);
                    hasAssociatedCharts = hasAssociatedCharts || q.AssociatedCharts.Count > 0;
                    QueryService.Delete(q);
                    this.Cache.Remove(q.CacheKey);

                    // A parent losing its last child is collected and removed only after the loop,
                    // so the node collections are not changed beneath the selection being
                    // iterated.
                    if (node.ParentNode.Nodes.Count == 1)
                    {
                        nodesToRemove.Add(node.ParentNode);
                    }

                    node.ParentNode.Nodes.Remove(node);
                }
            }
            // The selection is cleared because the removed nodes no longer exist in the tree.
            this.uxRadTreeView_Queries.SelectedNodes.Clear();

            foreach (RadTreeNode node in nodesToRemove)
            {
                node.ParentNode.Nodes.Remove(node);
            }

            // Raised only when a subscriber exists and at least one deleted query had charts.
            if (hasAssociatedCharts && this.DeletedWithAssociatedCharts != null)
            {
                this.DeletedWithAssociatedCharts(new object(), new EventArgs());
            }

            // Nothing is selected after a delete, so every action link is hidden.
            this.uxDiv_EditQuery.Style[HtmlTextWriterStyle.Display] = this.uxDiv_EnableQuery.Style[HtmlTextWriterStyle.Display] = this.uxDiv_DisableQuery.Style[HtmlTextWriterStyle.Display] = this.uxDiv_DeleteQuery.Style[HtmlTextWriterStyle.Display] = this.uxDiv_CopyQuery.Style[HtmlTextWriterStyle.Display] = "none";
        }

        /// <summary>
        /// Sets the enabled state of each selected query the user may change: a non-folder node
        /// with edit or IsShipping and a positive integer value. The node attribute and CSS class
        /// are updated along with the stored query.
        /// </summary>
        private void UpdateSelectedQueries(bool enabled)
        {
            int id;
            foreach (RadTreeNode node in this.uxRadTreeView_Queries.SelectedNodes)
            {
                id = 0;
                if (node.Category != "folder" && (bool.Parse(node.Attributes["edit"]) || bool.Parse(node.Attributes["IsShipping"])))
                {
                    if (int.TryParse(node.Value, out id) && id > 0)
                    {
                        node.Attributes["enabled"] = enabled.ToString().ToLower();
                        node.CssClass = enabled ? "enabledView" : "disabledView";

                        // A new Query carrying only the identifier, Enabled and ModifiedDate is
                        // saved.
                        Query query = new Query(id);
                        query.Enabled = enabled;
                        query.ModifiedDate = DateTime.Now;
                        QueryService.Save(query, false);
                        object tempQuery = this.Cache[query.CacheKey];
                        // A cached copy, if present, gets the same values and is reinserted with a
                        // 20 minute sliding expiry and no absolute expiry.
                        if (tempQuery != null && tempQuery is Query)
                        {
                            Query cachedQuery = (Query)tempQuery;
                            cachedQuery.ModifiedDate = query.ModifiedDate;
                            cachedQuery.Enabled = enabled;
                            this.Cache.Insert(cachedQuery.CacheKey, cachedQuery, null, DateTime.MaxValue, TimeSpan.FromMinutes(20));
                        }
                    }
                }
            }

            //For Postbacks from the editor
            if (this.QueryTree.SelectedNodes.Count == 1 && this.QueryTree.SelectedNode.Nodes.Count == 0)
            {
                // With one leaf selected, the link offered switches to the opposite action, for
                // example Enable after disabling.
                this.uxDiv_EnableQuery.Style[HtmlTextWriterStyle.Display] = !enabled ? "inline" : "none";
                this.uxDiv_DisableQuery.Style[HtmlTextWriterStyle.Display] = enabled ? "inline" : "none";
            }
        }
        #endregion

        #region External methods
        /// <summary>
        /// Backed by the hidden field. Setting it selects the matching node and shows its text in
        /// the combo box, but a value with no node is stored without any selection.
        /// </summary>
        public string SelectedQuery
        {
            get
            {
                return this.uxHiddenField_SelectedQuery.Value;
            }
            set
            {
                //Check if they are trying to set it
                if (uxHiddenField_SelectedQuery.Value != value)
                {
                    this.uxHiddenField_SelectedQuery.Value = value;

                    //Make sure we find it in the tree, if not they don't have access to it
                    if (!string.IsNullOrEmpty(value))
                    {
                        RadTreeNode node = this.QueryTree.FindNodeByValue(value);
                        if (node != null)
                        {
                            node.Selected = true;
                            node.ExpandParentNodes();
                            this.uxRadComboBox_Queries.SelectedItem.Text = node.Text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when no identifier is held or the combo box shows no text, for example after the
        /// selected query became unavailable.
        /// </summary>
        public bool ComponentSelectedNotAvailable
        {
            get
            {
                return string.IsNullOrEmpty(this.SelectedQuery) || string.IsNullOrEmpty(this.uxRadComboBox_Queries.Text);
            }
        }

        /// <summary>
        /// Returns an empty string when the combo box has no selected item. The setter writes to
        /// the selected item directly.
        /// </summary>
        public string SelectedQueryName
        {
            get
            {
                return this.uxRadComboBox_Queries.SelectedItem != null ? uxRadComboBox_Queries.SelectedItem.Text : string.Empty;
            }
            set
            {
                this.uxRadComboBox_Queries.SelectedItem.Text = value;
            }
        }

        #endregion
    }
}

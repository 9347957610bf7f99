/*
 * Edits an end-user desktop's navigation menu as a Telerik tree, with sections at level 1 and
 * links, separators and submenus below them. The EudNavigator object is loaded once through
 * EndUserDesktopService and kept in ViewState. Add, delete, drag and type-change actions change
 * that object alongside the RadTreeNodes, which are matched to items through the node Value
 * holding the item Guid. An edit panel shows the selected item's fields; before the selection
 * moves, the panel is validated and written back into the previously selected item, whose Guid and
 * tree node are also kept in ViewState. A host page calls GetNavigator to obtain the edited
 * navigator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.Xml;
using System.IO;
using System.Text;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;

namespace Fenvolia.Desktop.UserControls.Configuration.CustomerManagement
{
    public partial class EUDNavigatorTreeView : System.Web.UI.UserControl
    {
        /// <summary>
        /// Members are used only through ToString, as context menu IDs. InitializeContextMenu gives
        /// each menu one of these IDs and tree nodes refer to it by ContextMenuID, so both ends
        /// stay in step when a member is renamed.
        /// </summary>
        private enum ContextMenuEnum
        {
            RootContextMenu,
            SectionContextMenu,
            SubMenuContextMenu,
            LinkContextMenu
        };
        /// <summary>
        /// Member names, via ToString, are written into the node attributes ItemType and
        /// ItemSubType and compared as strings by AdjustMenuPerItemType and
        /// ApplyItemTypeProperties. They are also the values looked up in uxAddItemMenu, and
        /// uxAddedNodeType carries one of these names back when an item is added.
        /// </summary>
        private enum NavigatorItemSubType
        {
            Separator = 13,
            Section = 14,
            SubMenu = 15,
            Root = 30,
            Link = 31        
        }
        /// <summary>
        /// ViewState keys for the whole navigator object and for the Guid string of the item whose
        /// values the edit panel currently holds.
        /// </summary>
        private const string NAVIGATOR_VIEWSTATE_KEY = "EUDNavigatorTreeView_EudNavigator";
        private const string LAST_SELECTED_NAVIGATOR_ITEM_VIEWSTATE_KEY = "LastSelectedEudNavigatorItem";
        private const string LAST_SELECTED_NAVIGATOR_TREE_NODE_VIEWSTATE_KEY = "LastSelectedEudNavigatorTreeViewNode";

        //Default values
        private const string FAQ_DEFAULT_PAGE_TITLE = "FAQs";
        /// <summary>
        /// Fallbacks shown in the edit panel when an item's own PageTitle, DetailPageTitle or
        /// FaqTopicsLabel is empty; see GetNavigatorItemDefaultPageTitle and
        /// GetNavigatorItemDefaultDetailPageTitle.
        /// </summary>
        private const string FAQ_DEFAULT_TOPICS_LABEL = "Topics";
        private const string FAQ_DEFAULT_DETAIL_PAGE_TITLE = "FAQ";
        
        private const string KBASE_DEFAULT_PAGE_TITLE = "Knowledge Search";
        private const string KBASE_DEFAULT_DETAIL_PAGE_TITLE = "Knowledge";
        
        private const string HEADLINES_DEFAULT_PAGE_TITLE = "Headlines";
        private const string HEADLINES_DEFAULT_DETAIL_PAGE_TITLE = "Headline";

        private const string PROBLEMS_DEFAULT_PAGE_TITLE = "Problems";
        private const string PROBLEMS_DEFAULT_DETAIL_PAGE_TITLE = "Problem";

        private const string SUBMIT_CHANGE_DEFAULT_PAGE_TITLE = "Change";
        private const string CHANGES_DEFAULT_PAGE_TITLE = "Changes";
        private const string CHANGES_DEFAULT_DETAIL_PAGE_TITLE = "Change";

        private const string KNOWN_ISSUES_DEFAULT_PAGE_TITLE = "Known Issues";
        private const string KNOWN_ISSUES_DEFAULT_DETAIL_PAGE_TITLE = "Known Issue";

        private const string SUBMIT_INCIDENT_DEFAULT_PAGE_TITLE = "Incident";
        private const string VIEW_INCIDENT_DEFAULT_PAGE_TITLE = "Incidents";
        private const string VIEW_INCIDENT_DEFAULT_DETAIL_PAGE_TITLE = "Incident";

        private const string SUBMIT_PURCHASE_DEFAULT_PAGE_TITLE = "Purchase Request";
        private const string VIEW_PURCHASE_DEFAULT_PAGE_TITLE = "Purchases";
        private const string VIEW_PURCHASE_DEFAULT_DETAIL_PAGE_TITLE = "Purchase";

        private const string FIND_EXPERT_DEFAULT_PAGE_TITLE = "Find an Expert";

        private const string CHANGE_PASSWORD_DEFAULT_PAGE_TITLE = "Change Password";

        private const string REGISTER_DEFAULT_PAGE_TITLE = "Registration";

        private const string LOGIN_DEFAULT_PAGE_TITLE = "Customer Login";

        private const string HELP_DEFAULT_PAGE_TITLE = "Help";

        /// <summary>
        /// Text/value pairs for type dropdown entries that depend on enabled features. Each value
        /// is the string form of an EudNavigatorItemType integer: the dropdown value is parsed back
        /// with int.Parse and cast to that enum, and SelectConditionalNavItemType matches these
        /// strings against ((int)type).ToString(), so a value must equal its enum member's number.
        /// </summary>
        private const string INCIDENT_PENDING_APPROVAL_ITEM_TEXT = "Incidents Pending My Approval";
        private const string INCIDENT_PENDING_APPROVAL_ITEM_VALUE = "16";

        private const string PROBLEM_ITEM_TEXT = "View Problem";
        private const string PROBLEM_ITEM_VALUE = "17";

        private const string CHANGE_TEMPLATE_ITEM_TEXT = "Change Template";
        private const string CHANGE_TEMPLATE_ITEM_VALUE = "18";

        private const string CHANGE_VIEW_ITEM_TEXT = "View Change";
        private const string CHANGE_VIEW_ITEM_VALUE = "19";

        private const string CHANGE_PENDING_APPROVAL_ITEM_TEXT = "Changes Pending My Approval";
        private const string CHANGE_PENDING_APPROVAL_ITEM_VALUE = "20";

        private const string CHANGE_HIERARCHY_TEMPLATE_ITEM_TEXT = "Change Hierarchy Template";
        private const string CHANGE_HIERARCHY_TEMPLATE_ITEM_VALUE = "21";

        private const string PURCHASE_VIEW_ITEM_TEXT = "View Purchases";
        private const string PURCHASE_VIEW_ITEM_VALUE = "22";

        private const string PURCHASE_SUBMIT_ITEM_TEXT = "Submit Purchase Request";
        private const string PURCHASE_SUBMIT_ITEM_VALUE = "23";

        private const string PURCHASE_PENDING_APPROVAL_ITEM_TEXT = "Purchase Requests Pending My Approval";
        private const string PURCHASE_PENDING_APPROVAL_ITEM_VALUE = "24";

        private const string PURCHASE_TEMPLATE_ITEM_TEXT = "Purchase Request Template";
        private const string PURCHASE_TEMPLATE_ITEM_VALUE = "25";

        private const string CHANGE_SUBMIT_ITEM_TEXT = "Submit Change";
        private const string CHANGE_SUBMIT_ITEM_VALUE = "26";

        private const string SERVICE_CONTRACT_VIEW_ITEM_TEXT = "View Service Contracts";
        private const string SERVICE_CONTRACT_VIEW_ITEM_VALUE = "28";
        private const string VIEW_SERVICE_CONTRACT_DEFAULT_PAGE_TITLE = "Service Contracts";
        private const string VIEW_SERVICE_CONTRACT_DEFAULT_DETAIL_PAGE_TITLE = "Service Contract";

        /// <summary>
        /// SERVICE_CATALOG_ITEM_TEXT also serves as the validation label for a missing catalog and
        /// as the default page title of ServiceCatalogLanding items, while
        /// SERVICE_CATALOG_LANDING_ITEM_TEXT is the default page title of ServiceCatalog items.
        /// </summary>
        private const string SERVICE_CATALOG_ITEM_TEXT = "Service Catalog Section";
        private const string SERVICE_CATALOG_ITEM_VALUE = "29";

        private const string SERVICE_REQUEST_VIEW_ITEM_TEXT = "View Service Requests";
        private const string SERVICE_REQUEST_VIEW_ITEM_VALUE = "30";
        private const string VIEW_SERVICE_REQUEST_DEFAULT_DETAIL_PAGE_TITLE = "Service Request";

        private const string SERVICE_CATALOG_LANDING_ITEM_TEXT = "Service Catalog";
        private const string SERVICE_CATALOG_LANDING_ITEM_VALUE = "31";
        /// <summary>
        /// Only the first Navigator read with an empty ViewState entry uses this ID. After that the
        /// navigator comes from ViewState, so changing the ID later has no effect on which desktop
        /// is edited.
        /// </summary>
        private int _endUserDesktopID;
        private string _endUserDesktopUrl;

        /// <summary>
        /// -1 means no override, so UpdateLastSelectedNavigatorItem takes the item type from the
        /// type dropdown; any other value is cast to EudNavigatorItemType and used instead.
        /// </summary>
        private int _previousSelectedItemType = -1; 

        public int EndUserDesktopID
        {
            get { return _endUserDesktopID; }
            set { _endUserDesktopID = value; } 
        }
        public string EndUserDesktopUrl
        {
            get
            {
                // Falls back to the system-wide client URL when no URL has been set. The Navigator
                // getter sets it from the loaded desktop's Features.URL, but the field is not kept
                // in ViewState, so on later postbacks the fallback applies unless the host sets it
                // again.
                if (string.IsNullOrEmpty(_endUserDesktopUrl))
                    return SysConfig.Global.UserClientURL;
                else
                    return _endUserDesktopUrl;
            }
            set { _endUserDesktopUrl = value; } 
        }
        /// <summary>
        /// Lazily builds the navigator. When the ViewState entry is missing or renders as an empty
        /// string, it loads the desktop with EndUserDesktopID, or creates an empty EudNavigator
        /// when the ID is 0 or negative. The object then lives in ViewState, so within a request
        /// every caller changes the same instance, and those changes are carried into the next
        /// request.
        /// </summary>
        private EudNavigator Navigator
        {
            get
            {
                // build the eud navigator now if it does not exist
                if (ViewState[NAVIGATOR_VIEWSTATE_KEY] == null || ViewState[NAVIGATOR_VIEWSTATE_KEY].ToString() == string.Empty)
                {
                    if (EndUserDesktopID > 0)
                    {
                        // Loading also copies the desktop's URL into EndUserDesktopUrl as a side
                        // effect.
                        EndUserDesktop eud = Fenvolia.cSupport.Services.EndUserDesktopService.Get(_endUserDesktopID);
                        EndUserDesktopUrl = eud.Features.URL;
                        ViewState[NAVIGATOR_VIEWSTATE_KEY] = eud.Navigator;
                    }
                    else
                    {
                        ViewState[NAVIGATOR_VIEWSTATE_KEY] = new EudNavigator();
                    }
                }
                return ViewState[NAVIGATOR_VIEWSTATE_KEY] as EudNavigator;
            }
        }
        /// <summary>
        /// Entry point for the host before saving. When an item is in the edit panel, its fields
        /// are validated first; on success they are written into the item, the tree label is
        /// refreshed, the tree panel is updated and the navigator is returned. On failure it
        /// returns null while the error list shows, so the caller must treat null as do-not-save.
        /// With nothing in the panel the navigator is returned as is.
        /// </summary>
        public Fenvolia.cSupport.DomainObjects.EudNavigator GetNavigator()
        {
            if (LastSelectedNavigatorItem != null)
            {
                if (ValidateLastSelectedNavigatorItem())
                {
                    UpdateLastSelectedNavigatorItem();
                    LastSelectedTreeNode.Text = NavigatorItemLabelTextBox.Text;
                    uxUpdatePanelNavigationTree.Update();
                    return Navigator;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return Navigator;
            }
        
        }
        /// <summary>
        /// Item behind the currently selected tree node, found by parsing the node Value as a Guid
        /// and searching the navigator. The result is cached in a field for the rest of the
        /// request, so once read it does not follow later selection changes unless assigned. The
        /// root node, with Value "-1", gives null.
        /// </summary>
        private EudNavigatorItem SelectedNavigatorItem
        {
            get
            {
                if (_SelectednavigatorItem == null && uxTreeView_Navigation.SelectedNode.Value != "-1")
                {
                    _SelectednavigatorItem = Navigator.FindItem(new Guid(uxTreeView_Navigation.SelectedNode.Value));
                }
                return _SelectednavigatorItem;
            }
            set { _SelectednavigatorItem = value; }
        }
        /// <summary>
        /// Item whose values the edit panel currently shows. It is persisted between requests as
        /// its Guid string in ViewState and resolved back through Navigator.FindItem on first read.
        /// Setting it to null clears the ViewState entry, which is how selecting the root or
        /// deleting leaves the panel with nothing to save.
        /// </summary>
        private EudNavigatorItem LastSelectedNavigatorItem
        {
            get
            {
                if (_lastSelectednavigatorItem == null)
                {
                    string lastSelectedNodeGuid = (string)ViewState[LAST_SELECTED_NAVIGATOR_ITEM_VIEWSTATE_KEY];
                    _lastSelectednavigatorItem = lastSelectedNodeGuid == null ? null : Navigator.FindItem(new Guid(lastSelectedNodeGuid));
                }
                return _lastSelectednavigatorItem;
            }
            set
            {
                _lastSelectednavigatorItem = value;
                if (_lastSelectednavigatorItem == null)
                {
                    ViewState[LAST_SELECTED_NAVIGATOR_ITEM_VIEWSTATE_KEY] = null;
                }
                else
                {
                    ViewState[LAST_SELECTED_NAVIGATOR_ITEM_VIEWSTATE_KEY] = _lastSelectednavigatorItem.Guid.ToString();
                }
            }
        }
        /// <summary>
        /// Tree node paired with LastSelectedNavigatorItem. It is persisted by the node's UniqueID
        /// attribute rather than its Value and found again with FindNodeByAttribute. The root node
        /// also has a UniqueID, so it can be stored even though it has no item.
        /// </summary>
        private RadTreeNode LastSelectedTreeNode
        {
            get
            {
                if (_lastSelectedTreeNode == null)
                {
                    string uniqueID = (string)ViewState["LAST_SELECTED_NAVIGATOR_TREE_NODE_VIEWSTATE_KEY"];
                    _lastSelectedTreeNode = uniqueID == null ? null : uxTreeView_Navigation.FindNodeByAttribute("UniqueID", uniqueID);
                }
                return _lastSelectedTreeNode;
            }
            set
            {
                _lastSelectedTreeNode = value;
                if (_lastSelectedTreeNode == null)
                {
                    ViewState["LAST_SELECTED_NAVIGATOR_TREE_NODE_VIEWSTATE_KEY"] = null;
                }
                else
                {
                    ViewState["LAST_SELECTED_NAVIGATOR_TREE_NODE_VIEWSTATE_KEY"] = _lastSelectedTreeNode.Attributes["UniqueID"];
                }
            }
        }


        /// <summary>
        /// Per-request caches behind the three selection properties. They start null on each
        /// request and are filled from ViewState or the tree on first use.
        /// </summary>
        private EudNavigatorItem _SelectednavigatorItem, _lastSelectednavigatorItem;
        private Telerik.Web.UI.RadTreeNode _lastSelectedTreeNode;

        /// <summary>
        /// Injects the menu and tree stylesheets into the page head during Init, each link preceded
        /// by a newline. A page without a server-side head stops here with an exception, because
        /// the links have nowhere to go.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (Page.Header == null)
                throw new Exception("The head tag of the page must have runat=\"server\"");

            LiteralControl lcScript = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", ResolveUrl("~/RadControls/EudNavigator/Menu.EudNavigator.css"), Environment.NewLine));
            Page.Header.Controls.Add(lcScript);

            LiteralControl lcScript2 = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", ResolveUrl("~/RadControls/FenvoliaOffice2007/TreeView.FenvoliaOffice2007.css"), Environment.NewLine));
            Page.Header.Controls.Add(lcScript2);
            
            base.OnInit(e);
        }
        /// <summary>
        /// On each request the client script include is registered once per page. The context
        /// menus, tree, item dropdowns and icon list are built only on the first request; postbacks
        /// skip this block.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("ConfigurationEUDTreeJavascript"))
            {
                Page.ClientScript.RegisterClientScriptInclude("ConfigurationEUDTreeJavascript", ResolveClientUrl("EUDNavigatorTreeView.ascx.js"));
            }
            if (!IsPostBack)
            {
                InitializeContextMenu();

                LoadNavigation();

                uxDiv_NavigationItemDetails.Style.Add("display", "none");
                
                // With only the root selected, Add is enabled for sections alone.
                AdjustMenuPerItemType(NavigatorItemSubType.Root.ToString());

                LoadTemplates();

                LoadServiceCatalogs();

                LoadIcons();

                //Checking for incident settings
                if (SysConfig.Incident.Approvals.Enabled)
                {
                    NavigatorItemTypeDropDownList.Items.Add(new ListItem(INCIDENT_PENDING_APPROVAL_ITEM_TEXT, INCIDENT_PENDING_APPROVAL_ITEM_VALUE));

                    //Show only when Change Management is enabled
                    if (SysConfig.Global.UseChangeManagement)
                        NavigatorItemTypeDropDownList.Items.Add(new ListItem(CHANGE_PENDING_APPROVAL_ITEM_TEXT, CHANGE_PENDING_APPROVAL_ITEM_VALUE));

                    //Show only when Purchasing is enable
                    if (SysConfig.Global.UsePurchasing)
                        NavigatorItemTypeDropDownList.Items.Add(new ListItem(PURCHASE_PENDING_APPROVAL_ITEM_TEXT, PURCHASE_PENDING_APPROVAL_ITEM_VALUE));
                }


                // HandleNavigatorItem adds an entry only if its value is missing and removes it
                // only if present. As a result, the approval entries added just above are not
                // duplicated, and each flag combination ends with just the matching optional types
                // in the dropdown. Items whose type is removed here are still shown later through
                // SelectConditionalNavItemType.
                HandleNavigatorItem(SysConfig.Incident.Approvals.Enabled, INCIDENT_PENDING_APPROVAL_ITEM_TEXT, INCIDENT_PENDING_APPROVAL_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Incident.Approvals.Enabled && SysConfig.Global.UseChangeManagement, CHANGE_PENDING_APPROVAL_ITEM_TEXT, CHANGE_PENDING_APPROVAL_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Global.UseProblemManagement, PROBLEM_ITEM_TEXT, PROBLEM_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Global.UseChangeManagement, CHANGE_SUBMIT_ITEM_TEXT, CHANGE_SUBMIT_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Global.UseChangeManagement, CHANGE_VIEW_ITEM_TEXT, CHANGE_VIEW_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Global.UseChangeManagement, CHANGE_TEMPLATE_ITEM_TEXT, CHANGE_TEMPLATE_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Global.UseChangeManagement, CHANGE_HIERARCHY_TEMPLATE_ITEM_TEXT, CHANGE_HIERARCHY_TEMPLATE_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Global.UsePurchasing, PURCHASE_VIEW_ITEM_TEXT, PURCHASE_VIEW_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Global.UsePurchasing, PURCHASE_SUBMIT_ITEM_TEXT, PURCHASE_SUBMIT_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Incident.Approvals.Enabled && SysConfig.Global.UsePurchasing, PURCHASE_PENDING_APPROVAL_ITEM_TEXT, PURCHASE_PENDING_APPROVAL_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Global.UsePurchasing, PURCHASE_TEMPLATE_ITEM_TEXT, PURCHASE_TEMPLATE_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Global.UseServiceContracts, SERVICE_CONTRACT_VIEW_ITEM_TEXT, SERVICE_CONTRACT_VIEW_ITEM_VALUE);
                // Viewing service requests needs service catalogs plus at least one of change
                // management or purchasing.
                HandleNavigatorItem(SysConfig.Global.UseServiceCatalogs && (SysConfig.Global.UseChangeManagement || SysConfig.Global.UsePurchasing), SERVICE_REQUEST_VIEW_ITEM_TEXT, SERVICE_REQUEST_VIEW_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Global.UseServiceCatalogs, SERVICE_CATALOG_LANDING_ITEM_TEXT, SERVICE_CATALOG_LANDING_ITEM_VALUE);
                HandleNavigatorItem(SysConfig.Global.UseServiceCatalogs, SERVICE_CATALOG_ITEM_TEXT, SERVICE_CATALOG_ITEM_VALUE);
            }
        }        
        /// <summary>
        /// Embedded skins are turned off, so only the named skin's external stylesheet styles the
        /// menu.
        /// </summary>
        private RadTreeViewContextMenu CreateTreeContextMenu(string id, string skin)
        {
            RadTreeViewContextMenu contextMenu = new RadTreeViewContextMenu();
            contextMenu.ID = id;
            contextMenu.EnableEmbeddedSkins = false;
            contextMenu.Skin = skin;
            return contextMenu;
        }
        /// <summary>
        /// Builds four context menus whose IDs come from ContextMenuEnum; nodes pick one by
        /// ContextMenuID. The root menu offers add section, expand and collapse; the section and
        /// submenu menus offer link, separator, submenu and delete; the link menu offers delete
        /// only.
        /// </summary>
        private void InitializeContextMenu()
        {

            // root level
            RadTreeViewContextMenu rootMenu = CreateTreeContextMenu(ContextMenuEnum.RootContextMenu.ToString(), "FenvoliaOffice2007");
            RadMenuItem addRootItem = new RadMenuItem("Add Section");
            RadMenuItem rootExpand = new RadMenuItem("Expand All");
            RadMenuItem rootCollapse = new RadMenuItem("Collapse All");

            rootMenu.Items.Add(addRootItem);
            rootMenu.Items.Add(rootExpand);
            rootMenu.Items.Add(rootCollapse);

            // Section menu
            RadTreeViewContextMenu sectionMenu = CreateTreeContextMenu(ContextMenuEnum.SectionContextMenu.ToString(), "FenvoliaOffice2007");

            RadMenuItem linkItem = new RadMenuItem("Add Link");
            RadMenuItem deleteItem = new RadMenuItem("Delete");
            RadMenuItem sepItem = new RadMenuItem("Add Separator");
            RadMenuItem subMenu = new RadMenuItem("Add SubMenu");

            sectionMenu.Items.Add(linkItem);
            sectionMenu.Items.Add(sepItem);
            sectionMenu.Items.Add(subMenu);
            sectionMenu.Items.Add(deleteItem);

            // SubMenu

            RadTreeViewContextMenu subMenuNodeMenu = CreateTreeContextMenu(ContextMenuEnum.SubMenuContextMenu.ToString(), "FenvoliaOffice2007");
            RadMenuItem subMenuLinkItem = new RadMenuItem("Add Link");
            RadMenuItem subMenudeleteItem = new RadMenuItem("Delete");
            RadMenuItem subMenusepItem = new RadMenuItem("Add Separator");
            RadMenuItem subMenuMenu = new RadMenuItem("Add SubMenu");

            subMenuNodeMenu.Items.Add(subMenuLinkItem);
            subMenuNodeMenu.Items.Add(subMenusepItem);
            subMenuNodeMenu.Items.Add(subMenuMenu);            
            subMenuNodeMenu.Items.Add(subMenudeleteItem);

            //Link item context menu
            RadTreeViewContextMenu linkMenu = CreateTreeContextMenu(ContextMenuEnum.LinkContextMenu.ToString(), "FenvoliaOffice2007");
            RadMenuItem linkDeleteItem = new RadMenuItem("Delete");

            linkMenu.Items.Add(linkDeleteItem);

            uxTreeView_Navigation.ContextMenus.Add(rootMenu);
            uxTreeView_Navigation.ContextMenus.Add(sectionMenu);
            uxTreeView_Navigation.ContextMenus.Add(linkMenu);
            uxTreeView_Navigation.ContextMenus.Add(subMenuNodeMenu);
        }

        /// <summary>
        /// Builds the tree from scratch. It starts with a fixed root whose Value "-1" is the marker
        /// the handlers test for; the root cannot be edited, dragged or dropped onto. It then adds
        /// every top-level navigator item and, because recursive is true, all descendants. The root
        /// becomes the last selected node, with no item in the edit panel.
        /// </summary>
        private void LoadNavigation()
        {          
            RadTreeNode rootNode = new RadTreeNode("Sections");
            rootNode.Value = "-1";
            rootNode.Selected = true;
            rootNode.Expanded = true;
            rootNode.AllowEdit = false;
            rootNode.AllowDrag = false;
            rootNode.AllowDrop = false;

            rootNode.ContextMenuID = ContextMenuEnum.RootContextMenu.ToString();
            rootNode.Attributes["UniqueID"] = Guid.NewGuid().ToString();
            rootNode.Attributes["ItemType"] = NavigatorItemSubType.Root.ToString();
            rootNode.Attributes["ItemSubType"] = NavigatorItemSubType.Root.ToString();
            
            rootNode.ExpandMode = Telerik.Web.UI.TreeNodeExpandMode.ClientSide;
            uxTreeView_Navigation.Nodes.Add(rootNode);
            LastSelectedTreeNode = rootNode;
            foreach (EudNavigatorItem item in Navigator.Items)
            {
                AddEUDNavigatorItem(item, rootNode, true);                  
            }
        }
        /// <summary>
        /// Adds one tree node for an item under node. The switch maps the item's domain type to a
        /// context menu and to the ItemType/ItemSubType attributes: Separator and SubMenu get
        /// ItemType Link, Section gets Section but the submenu context menu, and any other type
        /// becomes a Link. Node Value carries the item Guid that handlers use to find the item
        /// again, while UniqueID gets a fresh Guid on each build.
        /// </summary>
        private void AddEUDNavigatorItem(EudNavigatorItem navigatorItem, RadTreeNode node, bool recursive)
        {
            string cmnuMenu = "";
            string itemSubType = "";
            string itemType = "";

            switch (navigatorItem.Type)
            {
                case EudNavigatorItemType.Separator:
                    cmnuMenu = ContextMenuEnum.LinkContextMenu.ToString();
                    itemType = NavigatorItemSubType.Link.ToString();
                    itemSubType = NavigatorItemSubType.Separator.ToString();
                    break;
                case EudNavigatorItemType.SubMenu:
                    cmnuMenu = ContextMenuEnum.SubMenuContextMenu.ToString();
                    itemType = NavigatorItemSubType.Link.ToString();
                    itemSubType = NavigatorItemSubType.SubMenu.ToString();
                    break;
                case EudNavigatorItemType.Section:
                    cmnuMenu = ContextMenuEnum.SubMenuContextMenu.ToString();
                    itemType = NavigatorItemSubType.Section.ToString();
                    itemSubType = NavigatorItemSubType.Section.ToString();
                    break;
                default:
                    cmnuMenu = ContextMenuEnum.LinkContextMenu.ToString();
                    itemType = NavigatorItemSubType.Link.ToString();
                    itemSubType = NavigatorItemSubType.Link.ToString();
                    break;
            }

            // With recursive false, only the item's own node is added and its children are left
            // out. A childless item takes the last branch either way.
            if (navigatorItem.ChildItems.Count > 0)
            {
                if (recursive)
                {
                    RadTreeNode node2 = new RadTreeNode(navigatorItem.Label, navigatorItem.Guid.ToString());
                    node2.ContextMenuID = cmnuMenu;
                    node2.Attributes["UniqueID"] = Guid.NewGuid().ToString();
                    node2.Value = navigatorItem.Guid.ToString();
                    node2.Attributes["ItemType"] = itemType;
                    node2.Attributes["ItemSubType"] = itemSubType;
                    node2.ExpandMode = Telerik.Web.UI.TreeNodeExpandMode.ClientSide;

                    node.Nodes.Add(node2);
                    foreach (EudNavigatorItem nextItem in navigatorItem.ChildItems)
                    {
                        AddEUDNavigatorItem(nextItem, node2, recursive);
                    }
                }
                else
                {


                    RadTreeNode newItem = new RadTreeNode(navigatorItem.Label, navigatorItem.Guid.ToString());
                    newItem.ExpandMode = Telerik.Web.UI.TreeNodeExpandMode.ServerSideCallBack;
                    newItem.ContextMenuID = cmnuMenu;
                    newItem.Attributes["UniqueID"] = Guid.NewGuid().ToString();
                    newItem.Value = navigatorItem.Guid.ToString();
                    newItem.Attributes["ItemType"] = itemType;
                    newItem.Attributes["ItemSubType"] = itemSubType;
                    newItem.ExpandMode = Telerik.Web.UI.TreeNodeExpandMode.ClientSide;
                    node.Nodes.Add(newItem);                    
                }
            }
            else
            {
                RadTreeNode newItem = new RadTreeNode(navigatorItem.Label, navigatorItem.Guid.ToString());
                newItem.ContextMenuID = cmnuMenu;
                newItem.Attributes["UniqueID"] = Guid.NewGuid().ToString();
                newItem.Value = navigatorItem.Guid.ToString();
                newItem.Attributes["ItemType"] = itemType;
                newItem.Attributes["ItemSubType"] = itemSubType;
                newItem.ExpandMode = Telerik.Web.UI.TreeNodeExpandMode.ClientSide;
                node.Nodes.Add(newItem);         
            }
        }
        /// <summary>
        /// Deletes every selected non-root node from both the tree and the navigator. A node
        /// directly under the root is removed from Navigator.Items; a deeper node is found within
        /// its parent's ChildItems and removed there, which takes its whole subtree with it. The
        /// selection then returns to the root, the edit panel is cleared without validating or
        /// saving the last item, and any error message is hidden.
        /// </summary>
        protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
        {
            foreach (RadTreeNode selectedNode in uxTreeView_Navigation.SelectedNodes)
            {
                if (selectedNode != null && selectedNode.Level != 0)
                {
                    // The Owner of a non-root node is its parent node. The parent's Value tells
                    // whether it is the root ("-1") or an item.
                    RadTreeNode parent = (RadTreeNode)selectedNode.Owner;
                    if (parent.Value != "-1")
                    {
                        EudNavigatorItem parentNavigatorItem = Navigator.FindItem(new Guid(parent.Value));
                        // The child is searched only within the parent's ChildItems, through the
                        // FindItem overload that takes a list.
                        EudNavigatorItem subItem = Navigator.FindItem(new Guid(selectedNode.Value), parentNavigatorItem.ChildItems);
                        parentNavigatorItem.ChildItems.Remove(subItem);
                    }
                    else
                    {
                        EudNavigatorItem subItem = Navigator.FindItem(new Guid(selectedNode.Value));
                        Navigator.Items.Remove(subItem);
                    }
                    RadTreeNode toRemove = selectedNode.ParentNode;
                    toRemove.Nodes.Remove(selectedNode);
                }
            }


            // Relies on the root being the node with Value "-1".
            uxTreeView_Navigation.FindNodeByValue("-1").Selected = true;
            LastSelectedNavigatorItem = null;
            LastSelectedTreeNode = uxTreeView_Navigation.SelectedNode;

            // uxPreviousNodeValue mirrors the selected node's value for the page and is updated at
            // each selection change in this class.
            uxPreviousNodeValue.Value = LastSelectedTreeNode.Value;
            
            uxDiv_NavigationItemDetails.Style.Add("display", "none");

            if (uxErrorMessage.Show)
            {
                uxErrorMessage.Show = false;
            }
        }
        /// <summary>
        /// Adds a new item under the selected node. First the panel's pending edits are saved; if
        /// validation fails, the old node is reselected and nothing is added. With no single
        /// selection, or with the root selected, a section is appended at root level. Otherwise the
        /// type named in uxAddedNodeType is created as a child of the selected item. The new node
        /// is then selected and its panel shown, the add menu is adjusted to its type, and all its
        /// ancestors are expanded.
        /// </summary>
        protected void uxLinkButton_Add_Click(object sender, EventArgs e)
        {                
            RadTreeNode currentNode = uxTreeView_Navigation.SelectedNode;

            if (LastSelectedNavigatorItem != null)
            {                
                if (ValidateLastSelectedNavigatorItem())
                {
                    UpdateLastSelectedNavigatorItem();
                    LastSelectedTreeNode.Text = NavigatorItemLabelTextBox.Text;
                }
                else
                {
                    uxTreeView_Navigation.ClearSelectedNodes();
                    LastSelectedTreeNode.Selected = true;
                    uxPreviousNodeValue.Value = LastSelectedTreeNode.Value;
                    uxUpdatePanelNavigationTree.Update();
                    return;
                }
            }

            EudNavigatorItem newItem = new EudNavigatorItem();
            newItem.Guid = Guid.NewGuid();
            newItem.Enabled = true;

            RadTreeNode newNode = new RadTreeNode("New Link", newItem.Guid.ToString());
            // Here UniqueID equals the item Guid, unlike nodes built by AddEUDNavigatorItem;
            // LastSelectedTreeNode only needs it to be unique within the tree.
            newNode.Attributes.Add("UniqueID", newItem.Guid.ToString());
            //If Nothing is selected,  or the root is Selected, add a section at the root level.
            if (uxTreeView_Navigation.SelectedNodes.Count != 1 || uxTreeView_Navigation.SelectedNode.Level == 0)
            {
                ApplyItemTypeProperties(NavigatorItemSubType.Section.ToString(), newItem, newNode);
                Navigator.Items.Add(newItem);
                currentNode = uxTreeView_Navigation.FindNodeByValue("-1");
            }
            //Otherwise add the new item below the selected item
            else
            {
                ApplyItemTypeProperties(uxAddedNodeType.Value, newItem, newNode);
                // The selection has not moved yet, so this is the parent's item. Reading it here
                // also caches it, which is why it is reassigned to newItem below.
                SelectedNavigatorItem.ChildItems.Add(newItem);
            }
            
            // For a root-level section, currentNode was switched to the root above, so the node
            // lands where the item was added.
            currentNode.Nodes.Add(newNode);            

            uxTreeView_Navigation.ClearSelectedNodes();
            newNode.Selected = true;
            currentNode.Expanded = true;

            uxDiv_NavigationItemDetails.Style.Add("display", "inline");

            // Replaces the cached parent item so that UpdateNavItemDetailsDisplay shows the new
            // item.
            SelectedNavigatorItem = newItem;

            LastSelectedNavigatorItem = newItem;
            LastSelectedTreeNode = newNode;

            uxPreviousNodeValue.Value = LastSelectedTreeNode.Value;
           
            AdjustMenuPerItemType(((WebControl)newNode).Attributes["ItemSubType"].ToString());            

            UpdateNavItemDetailsDisplay();
            // Walks up to the root, expanding each ancestor so the new node is visible; newNode is
            // reused as the cursor.
            while (newNode.ParentNode != null)
            {                
                newNode = newNode.ParentNode;
                newNode.Expanded = true;                
            }
        }
        /// <summary>
        /// Saves the previous item's panel values before switching. If validation fails, the old
        /// node stays selected, its tree text is reset to the label read before validation, and the
        /// handler stops there. Otherwise, a click on the root empties the panel, while a click on
        /// any other node makes it the new last selected item and fills the panel.
        /// </summary>
        protected void uxTreeView_Navigation_NodeClick(object sender, RadTreeNodeEventArgs e)
        {
            if (LastSelectedNavigatorItem != null)
            {
                string oldLabel = LastSelectedNavigatorItem.Label;

                if (ValidateLastSelectedNavigatorItem())
                {
                    UpdateLastSelectedNavigatorItem();
                    LastSelectedTreeNode.Text = NavigatorItemLabelTextBox.Text;
                }
                else
                {
                    uxTreeView_Navigation.ClearSelectedNodes();
                    LastSelectedTreeNode.Selected = true;
                    LastSelectedTreeNode.Text = oldLabel;

                    uxPreviousNodeValue.Value = LastSelectedTreeNode.Value;
                    uxUpdatePanelNavigationTree.Update();
                    return;
                }
            }

            if (uxTreeView_Navigation.SelectedNode.Level == 0)
            {
                LastSelectedNavigatorItem = null;
                LastSelectedTreeNode = null;
                uxDiv_NavigationItemDetails.Style.Add("display", "none");
            }
            else 
            {
                LastSelectedNavigatorItem = SelectedNavigatorItem;
                LastSelectedTreeNode = uxTreeView_Navigation.SelectedNode;
                uxDiv_NavigationItemDetails.Style.Add("display", "inline");
                UpdateNavItemDetailsDisplay();
            }
            // Button and menu states follow the new node's ItemSubType attribute, including the
            // root's.
            AdjustMenuPerItemType(((WebControl)uxTreeView_Navigation.SelectedNode).Attributes["ItemSubType"].ToString());            
        }
        /// <summary>
        /// Server-side follow-up to a drop in the tree, driven by two posted values:
        /// uxActualDropPosition ("over", "above" or "below") and
        /// uxDraggedNodeOriginalParentNodeValue, which holds the old parent's Value or "-1" for the
        /// root. The navigator item is removed from its old parent list and reinserted at the
        /// dragged node's Index. For "over" it goes inside the destination item; for "above" or
        /// "below" it goes into the destination's parent list, or Navigator.Items when that parent
        /// is the root. Any other position value leaves the navigator unchanged.
        /// </summary>
        protected void RadTreeView1_NodeDrop(object sender, RadTreeNodeDragDropEventArgs e)
        {
            e.SourceDragNode.ExpandParentNodes();
            e.SourceDragNode.Expanded = true;

            RadTreeNode parentNode = (RadTreeNode)e.DestDragNode.Owner;

            EudNavigatorItem sourceDragNodeItem = Navigator.FindItem(new Guid(e.SourceDragNode.Value));
            EudNavigatorItem destParentNavigatorNode = Navigator.FindItem(new Guid(e.DestDragNode.Value));

            if (uxActualDropPosition.Value == "over")
            {
                // Dropping a node into its own descendant leaves the navigator unchanged.
                if (!e.SourceDragNode.IsAncestorOf(e.DestDragNode))
                {
                    if (uxDraggedNodeOriginalParentNodeValue.Value != "-1")
                    {
                        EudNavigatorItem origanalParentNavigatorItem = Navigator.FindItem(new Guid(uxDraggedNodeOriginalParentNodeValue.Value));
                        origanalParentNavigatorItem.ChildItems.Remove(sourceDragNodeItem);
                    }
                    else
                    {
                        Navigator.Items.Remove(sourceDragNodeItem);
                    }
  
                    // Index example: a node dropped as the third child has Index 2, so the item is
                    // inserted at position 2 of the destination's ChildItems.
                    destParentNavigatorNode.ChildItems.Insert(e.SourceDragNode.Index, sourceDragNodeItem);
                }
            }
            else if (uxActualDropPosition.Value == "above" || uxActualDropPosition.Value == "below")
            {
                if (uxDraggedNodeOriginalParentNodeValue.Value != "-1")
                {
                    EudNavigatorItem origanalParentNavigatorItem = Navigator.FindItem(new Guid(uxDraggedNodeOriginalParentNodeValue.Value));
                    origanalParentNavigatorItem.ChildItems.Remove(sourceDragNodeItem);
                }
                else
                {
                    Navigator.Items.Remove(sourceDragNodeItem);
                }
                if (parentNode.Value != "-1")
                {
                    EudNavigatorItem navItem = Navigator.FindItem(new Guid(parentNode.Value));
                    navItem.ChildItems.Insert(e.SourceDragNode.Index, sourceDragNodeItem);
                }
                else
                {
                    Navigator.Items.Insert(e.SourceDragNode.Index, sourceDragNodeItem);
                }
            }
            // Refreshes the panel for the selection after the drop and makes its item the last
            // selected one.
            uxPreviousNodeValue.Value = uxTreeView_Navigation.SelectedNode.Value;
            DisplayNodeDetails();
            LastSelectedNavigatorItem = SelectedNavigatorItem;
        }
        /// <summary>
        /// Sets a new or retyped item and its node to match a subtype name. Section, Link, SubMenu
        /// and Separator also reset the node text and item label to a default ("New Section", "New
        /// Link", "New SubMenu", "Separator") and set the domain type, with Link mapping to Custom.
        /// Any other name only sets the Link attributes and the link context menu, leaving the
        /// text, label and item type untouched.
        /// </summary>
        private void ApplyItemTypeProperties(string addedItemType, EudNavigatorItem item, RadTreeNode node)
        {
            string menuID = ContextMenuEnum.SectionContextMenu.ToString();
            if (addedItemType == NavigatorItemSubType.Section.ToString())
            {
                menuID = ContextMenuEnum.SectionContextMenu.ToString();
                node.Text = "New Section";
                node.Attributes["ItemType"] = NavigatorItemSubType.Section.ToString();
                node.Attributes["ItemSubType"] = NavigatorItemSubType.Section.ToString();
                item.Label = node.Text;
                item.Type = cSupport.DomainObjects.EudNavigatorItemType.Section;
                item.ShowHeader = true;
            }
            else if (addedItemType == NavigatorItemSubType.Link.ToString())
            {
                menuID = ContextMenuEnum.LinkContextMenu.ToString();
                node.Text = "New Link";
                node.Attributes["ItemType"] = NavigatorItemSubType.Link.ToString();
                node.Attributes["ItemSubType"] = NavigatorItemSubType.Link.ToString();
                item.Label = node.Text;
                item.Type = cSupport.DomainObjects.EudNavigatorItemType.Custom;
            }
            else if (addedItemType == NavigatorItemSubType.SubMenu.ToString())
            {
                menuID = ContextMenuEnum.SubMenuContextMenu.ToString();
                node.Text = "New SubMenu";
                node.Attributes["ItemType"] = NavigatorItemSubType.Link.ToString();
                node.Attributes["ItemSubType"] = NavigatorItemSubType.SubMenu.ToString();
                item.Label = node.Text;
                item.Type = cSupport.DomainObjects.EudNavigatorItemType.SubMenu;
            }
            else if (addedItemType == NavigatorItemSubType.Separator.ToString())
            {
                menuID = ContextMenuEnum.LinkContextMenu.ToString();
                node.Text = NavigatorItemSubType.Separator.ToString();
                node.Attributes["ItemType"] = NavigatorItemSubType.Link.ToString();
                node.Attributes["ItemSubType"] = NavigatorItemSubType.Separator.ToString();
                item.Label = node.Text;
                item.Type = cSupport.DomainObjects.EudNavigatorItemType.Separator;
            }
            else
            {
                menuID = ContextMenuEnum.LinkContextMenu.ToString();
                node.Attributes["ItemType"] = NavigatorItemSubType.Link.ToString();
                node.Attributes["ItemSubType"] = NavigatorItemSubType.Link.ToString();
            }
            node.ContextMenuID = menuID;
        }
        /// <summary>
        /// Shows the panel for a non-root selection and records the selected node as last selected;
        /// the caller sets LastSelectedNavigatorItem.
        /// </summary>
        protected void DisplayNodeDetails()
        {
            if (uxTreeView_Navigation.SelectedNode.Level != 0)
            {
                uxDiv_NavigationItemDetails.Style.Add("display", "inline");
                UpdateNavItemDetailsDisplay();
            }
            LastSelectedTreeNode = uxTreeView_Navigation.SelectedNode;
        }
        /// <summary>
        /// Resets the Add and Delete buttons and every add-menu item to disabled, then enables
        /// controls by subtype. Link and Separator allow only Delete; SubMenu and Section allow
        /// Add, with the link, separator and submenu entries, plus Delete; Root allows Add with
        /// only the section entry. An unknown string leaves everything disabled. uxAddItemMenu is
        /// expected to hold items whose values are these subtype names, because the enabling lines
        /// use the found items directly.
        /// </summary>
        private void AdjustMenuPerItemType(string itemSubType)
        {
            uxLinkButton_Add.Enabled = false;
            RadMenuItem addItem = uxAddItemMenu.FindItemByValue(NavigatorItemSubType.Link.ToString());
            RadMenuItem addSubSection = uxAddItemMenu.FindItemByValue(NavigatorItemSubType.Section.ToString());
            RadMenuItem addSeparatorItem = uxAddItemMenu.FindItemByValue(NavigatorItemSubType.Separator.ToString());
            RadMenuItem addSubMenuItem = uxAddItemMenu.FindItemByValue(NavigatorItemSubType.SubMenu.ToString());
            uxLinkButton_Delete.Enabled = false;

            foreach (RadMenuItem item in uxAddItemMenu.GetAllItems())
            {
                item.Enabled = false;
            }

            if (itemSubType == NavigatorItemSubType.Link.ToString() || itemSubType == NavigatorItemSubType.Separator.ToString())
            {
                uxLinkButton_Delete.Enabled = true;
            }
            else if (itemSubType == NavigatorItemSubType.SubMenu.ToString())
            {
                uxLinkButton_Add.Enabled = true;
                addItem.Enabled = true;
                addSeparatorItem.Enabled = true;
                addSubMenuItem.Enabled = true;
                uxLinkButton_Delete.Enabled = true;
            }
            else if (itemSubType == NavigatorItemSubType.Section.ToString())
            {
                uxLinkButton_Add.Enabled = true;
                addItem.Enabled = true;
                addSeparatorItem.Enabled = true;
                addSubMenuItem.Enabled = true;
                uxLinkButton_Delete.Enabled = true;
            }
            else if (itemSubType == NavigatorItemSubType.Root.ToString())
            {
                uxLinkButton_Add.Enabled = true;
                addSubSection.Enabled = true;
            }

        }
        /// <summary>
        /// Moves sourceNode relative to destNode in the tree and mirrors the move in the navigator.
        /// Moving a node onto itself or into its own subtree, or above or below the root, is
        /// refused. The node is detached first and then reinserted, and its new Index becomes the
        /// insert position: in the destination's ChildItems for Over, or in the destination
        /// parent's ChildItems for Above and Below. Example: dropping Below a node at index 1 gives
        /// the source Index 2, so the item goes to position 2.
        /// </summary>
        private void PerformDragAndDrop(RadTreeViewDropPosition dropPosition, RadTreeNode sourceNode, RadTreeNode destNode)
        {
            //Avoid node moving to itself
            if (sourceNode.Equals(destNode) || sourceNode.IsAncestorOf(destNode))
            {
                return;
            }

            //Items cannot be moved before/after the root node
            if (destNode.Level == 0)
            {
                if (dropPosition == Telerik.Web.UI.RadTreeViewDropPosition.Above ||
                    dropPosition == Telerik.Web.UI.RadTreeViewDropPosition.Below)
                    return;
            }

            RadTreeNode oldParent = (RadTreeNode)sourceNode.Owner;
            RadTreeNode NewParent = (RadTreeNode)destNode.Owner;
            oldParent.Nodes.Remove(sourceNode);

            EudNavigatorItem sourceNavItem = Navigator.FindItem(new Guid(sourceNode.Value));
            EudNavigatorItem destNavItem = Navigator.FindItem(new Guid(destNode.Value));
            // Both parent values are parsed as Guids, so both parents are expected to be item
            // nodes rather than the root.
            EudNavigatorItem oldParentNavItem = Navigator.FindItem(new Guid(oldParent.Value));
            EudNavigatorItem newParentNavItem = Navigator.FindItem(new Guid(NewParent.Value));
            switch (dropPosition)
            {
                case Telerik.Web.UI.RadTreeViewDropPosition.Over:
                    if (!sourceNode.IsAncestorOf(destNode))
                    {

                        destNode.Nodes.Add(sourceNode);
                        oldParentNavItem.ChildItems.Remove(sourceNavItem);
                        destNavItem.ChildItems.Insert(sourceNode.Index, sourceNavItem);
                    }
                    break;
                case Telerik.Web.UI.RadTreeViewDropPosition.Above:
                    destNode.InsertBefore(sourceNode);
                    oldParentNavItem.ChildItems.Remove(sourceNavItem);
                    newParentNavItem.ChildItems.Insert(sourceNode.Index, sourceNavItem);
                    break;
                case Telerik.Web.UI.RadTreeViewDropPosition.Below:
                    destNode.InsertAfter(sourceNode);
                    oldParentNavItem.ChildItems.Remove(sourceNavItem);
                    newParentNavItem.ChildItems.Insert(sourceNode.Index, sourceNavItem);
                    break;
            }
        }
        /// <summary>
        /// Handles a new choice in the type dropdown for the selected item. A submenu that still
        /// has children cannot change type: an alert is queued and the dropdown is set back to the
        /// current type, so the value read below is the old type again. The panel is then saved
        /// into the item and the parsed type is applied. Finally the node's ItemSubType, context
        /// menu and add/delete state are set to SubMenu, Separator or Link, and the panel is
        /// redrawn.
        /// </summary>
        protected void NavigatorItemTypeDropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedSubType = ((WebControl)uxTreeView_Navigation.SelectedNode).Attributes["ItemSubType"];

            if (SelectedNavigatorItem.Type == EudNavigatorItemType.SubMenu)
            {
                if (SelectedNavigatorItem.ChildItems.Count > 0)
                {
                    // the type cannot be changed while the submenu has child links
                    ScriptManager.RegisterStartupScript(NavigatorItemTypeDropDownList, NavigatorItemTypeDropDownList.GetType(), "TypeChangeError", "alert('The Type field cannot be changed when a SubMenu contains dependent links.');", true);
                    NavigatorItemTypeDropDownList.Focus();
                    NavigatorItemTypeDropDownList.ClearSelection();
                    NavigatorItemTypeDropDownList.Items.FindByValue(((int)SelectedNavigatorItem.Type).ToString()).Selected = true;
                }

            }
            UpdateLastSelectedNavigatorItem();
            // The dropdown value is the enum's integer as text; for example,
            // CHANGE_SUBMIT_ITEM_VALUE "26" parses to the type numbered 26.
            EudNavigatorItemType selectedType = (EudNavigatorItemType)int.Parse((sender as DropDownList).SelectedValue);
            SelectedNavigatorItem.Type = selectedType;

            // The enum name is passed as the subtype. Names matching Section, SubMenu, Separator
            // or Link take their branches, which rename the node and reset the label; other names,
            // such as Custom, take the fallback.
            ApplyItemTypeProperties(selectedType.ToString(), SelectedNavigatorItem, uxTreeView_Navigation.SelectedNode);

            if (selectedType == EudNavigatorItemType.SubMenu)
            {
                ((WebControl)uxTreeView_Navigation.SelectedNode).Attributes["ItemSubType"] = NavigatorItemSubType.SubMenu.ToString();
                uxTreeView_Navigation.SelectedNode.ContextMenuID = ContextMenuEnum.SubMenuContextMenu.ToString();
                AdjustMenuPerItemType(NavigatorItemSubType.SubMenu.ToString());
                uxUpdatePanelNavigationTree.Update();
            }
            else if (selectedType == EudNavigatorItemType.Separator)
            {
                uxTreeView_Navigation.SelectedNode.Text = NavigatorItemSubType.Separator.ToString();
                ((WebControl)uxTreeView_Navigation.SelectedNode).Attributes["ItemSubType"] = NavigatorItemSubType.Separator.ToString();
                AdjustMenuPerItemType(NavigatorItemSubType.Link.ToString());
                uxTreeView_Navigation.SelectedNode.ContextMenuID = ContextMenuEnum.LinkContextMenu.ToString();
                uxUpdatePanelNavigationTree.Update();
            }
            else
            {

                AdjustMenuPerItemType(NavigatorItemSubType.Link.ToString());
                ((WebControl)uxTreeView_Navigation.SelectedNode).Attributes["ItemSubType"] = NavigatorItemSubType.Link.ToString();
                uxTreeView_Navigation.SelectedNode.ContextMenuID = ContextMenuEnum.LinkContextMenu.ToString();
                uxUpdatePanelNavigationTree.Update();
            }

            UpdateNavItemDetailsDisplay();
        }
        /// <summary>
        /// Binds the template dropdowns for incident, workflow, change, change hierarchy and
        /// purchase templates. Each gets a placeholder at index 0 with value "0".
        /// ValidateLastSelectedNavigatorItem treats SelectedIndex 0 as no selection, and
        /// UpdateNavItemDetailsDisplay selects an entry by matching TemplateIdentifier against
        /// these values.
        /// </summary>
        private void LoadTemplates()
        {
            DataSet templatesDs = null;
            // Each proxy is disposed right after its query; the DataSet is bound afterwards.
            using (Fenvolia.cSupport.Data.Proxy.IncidentTemplateProxyService proxyService = new Fenvolia.cSupport.Data.Proxy.IncidentTemplateProxyService())
            {
                templatesDs = proxyService.GetAllTemplatesForEndUsers(true);
            }
            NavigatorItemTemplateDropDownList.DataSource = templatesDs;
            NavigatorItemTemplateDropDownList.DataValueField = "ID";
            NavigatorItemTemplateDropDownList.DataTextField = "NAME";
            NavigatorItemTemplateDropDownList.DataBind();
            NavigatorItemTemplateDropDownList.Items.Insert(0, new ListItem("Select an Item", "0"));

            using (Fenvolia.cSupport.Data.Proxy.WorkflowTemplateProxyService proxyService = new Fenvolia.cSupport.Data.Proxy.WorkflowTemplateProxyService())
            {
                templatesDs = proxyService.GetAllTemplatesForEndUsers();
            }
            NavigatorItemWorkflowDropDownList.DataSource = templatesDs;
            NavigatorItemWorkflowDropDownList.DataValueField = "ID";
            NavigatorItemWorkflowDropDownList.DataTextField = "NAME";
            NavigatorItemWorkflowDropDownList.DataBind();
            NavigatorItemWorkflowDropDownList.Items.Insert(0, new ListItem("Select an Item", "0"));

            // The load span is created with false and then told to load Name; the same span serves
            // both change template queries.
            var changeTemplateLoadSpan = new cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan(false);
            changeTemplateLoadSpan.Name.Load = true;
            this.NavigatorItemChangeTemplateDropDownList.DataSource = cSupport.Services.ChangeTemplateCollectionService.GetCustomerTemplates(changeTemplateLoadSpan);
            this.NavigatorItemChangeTemplateDropDownList.DataBind();
            NavigatorItemChangeTemplateDropDownList.Items.Insert(0, new ListItem("Select an Item", "0"));

            this.NavigatorItemChangeHierarchyTemplateDropDownList.DataSource = cSupport.Services.ChangeTemplateCollectionService.GetCustomerWorkflowTemplates(changeTemplateLoadSpan);
            this.NavigatorItemChangeHierarchyTemplateDropDownList.DataBind();
            NavigatorItemChangeHierarchyTemplateDropDownList.Items.Insert(0, new ListItem("Select an Item", "0"));

            var purchaseTemplateLoadSpan = new cSupport.Entities.LoadSpans.PurchaseTemplateLoadSpan(false);
            purchaseTemplateLoadSpan.Name.Load = true;
            this.NavigatorItemPurchaseTemplateDropDownList.DataSource = cSupport.Services.PurchaseTemplateCollectionService.GetCustomerTemplates(purchaseTemplateLoadSpan);
            this.NavigatorItemPurchaseTemplateDropDownList.DataBind();
            NavigatorItemPurchaseTemplateDropDownList.Items.Insert(0, new ListItem("Select an Item", "0"));
        }
        /// <summary>
        /// Service catalogs follow the same placeholder-at-index-0 rule as the template lists.
        /// </summary>
        private void LoadServiceCatalogs()
        {
            Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogLoadSpan templateLoadSpan = new cSupport.Entities.LoadSpans.ServiceCatalogLoadSpan(false);
            templateLoadSpan.Name.Load = true;
            NavigatorItemServiceCatalogDropDownList.DataSource = cSupport.Services.ServiceCatalogCollectionService.Get(templateLoadSpan);
            NavigatorItemServiceCatalogDropDownList.DataBind();
            NavigatorItemServiceCatalogDropDownList.Items.Insert(0, new ListItem("Select an Item", "0"));
        }
        /// <summary>
        /// Fills the icon combo from the shared icon XML. A "None" entry with an empty value comes
        /// first. Each Icon element with a non-empty Name and FileName becomes an entry valued by
        /// the file name, with an ImagePath attribute under ../Images/Icons that the preview image
        /// uses. For IE6 browsers the preview path swaps the extension to .gif, while the item
        /// value keeps the original file name.
        /// </summary>
        private void LoadIcons()
        {
            Shared sharedData = new Shared();
            XmlDocument iconData = sharedData.EudNavigatorIconData;

            //Clear out the existing icons
            this.uxRadComboBox_Icon.Items.Clear();
            //Create a default item
            RadComboBoxItem defaultIcon = new RadComboBoxItem();
            defaultIcon.Text = "None";
            defaultIcon.Value = string.Empty;
            defaultIcon.Attributes.Add("ImagePath", String.Empty);
            uxRadComboBox_Icon.Items.Add(defaultIcon);
            defaultIcon.DataBind();

            foreach (XmlNode iconNode in iconData.GetElementsByTagName("Icon"))
            {
                if (iconNode.Attributes["Name"] != null && !string.IsNullOrEmpty(iconNode.Attributes["Name"].Value) && iconNode.Attributes["FileName"] != null && !string.IsNullOrEmpty(iconNode.Attributes["FileName"].Value))
                {
                    RadComboBoxItem item = new RadComboBoxItem();
                    item.Text = iconNode.Attributes["Name"].Value;
                    item.Value = iconNode.Attributes["FileName"].Value;

                    string sPath = item.Value;
                    if (Request.Browser.Type == "IE6")
                        sPath = Path.ChangeExtension(sPath, ".gif");

                    item.Attributes.Add("ImagePath", this.ResolveUrl(Path.Combine("../Images/Icons", sPath)));
                    this.uxRadComboBox_Icon.Items.Add(item);
                    item.DataBind();
                }
            }
        }

        /// <summary>
        /// Checks the edit panel against the rules for the last selected item's type and builds an
        /// HTML list of messages. A label is needed except for separators, and a page title except
        /// for Section, Separator, Custom and SubMenu. FAQ items need a topics label, list-style
        /// types need a detail page title, Custom needs a URL, and each template type and catalog
        /// landing needs a non-placeholder choice. Focus goes to the first failing field only. On
        /// failure the current node is deselected, the last node reselected, and false is returned.
        /// </summary>
        private bool ValidateLastSelectedNavigatorItem()
        {
            StringBuilder errors = new StringBuilder();
            bool hasSetFocus = false;

            // The panel still holds the last item's values at this point, so they are checked
            // against that item's type rather than against the newly clicked node.
            if (LastSelectedNavigatorItem.Type != EudNavigatorItemType.Separator && NavigatorItemLabelTextBox.Text.Trim().Length == 0)
            {
                errors.AppendFormat("<li>{0} required.</li>", EmphasizeValue("Label"));
                if (!hasSetFocus)
                {

                    hasSetFocus = true;
                    NavigatorItemLabelTextBox.Focus();
                }
            }
            if (LastSelectedNavigatorItem.Type != EudNavigatorItemType.Section
                && LastSelectedNavigatorItem.Type != EudNavigatorItemType.Separator
                && LastSelectedNavigatorItem.Type != EudNavigatorItemType.Custom
                && LastSelectedNavigatorItem.Type != EudNavigatorItemType.SubMenu
                && NavigatorItemPageTitleTextBox.Text.Trim().Length == 0)
            {
                errors.AppendFormat("<li>{0} required.</li>", EmphasizeValue("Page Title"));
                if (!hasSetFocus)
                {
                    hasSetFocus = true;
                    NavigatorItemPageTitleTextBox.Focus();
                }
            }
            if (LastSelectedNavigatorItem.Type == EudNavigatorItemType.Faq && NavigatorItemFaqTopicsLabelTextBox.Text.Trim().Length == 0)
            {
                errors.AppendFormat("<li>{0} required.</li>", EmphasizeValue("Topics Label"));
                if (!hasSetFocus)
                {
                    hasSetFocus = true;
                    NavigatorItemFaqTopicsLabelTextBox.Focus();
                }
            }
            if (LastSelectedNavigatorItem.Type == EudNavigatorItemType.Faq
                || LastSelectedNavigatorItem.Type == EudNavigatorItemType.KnowledgeBase
                || LastSelectedNavigatorItem.Type == EudNavigatorItemType.Headlines
                || LastSelectedNavigatorItem.Type == EudNavigatorItemType.ViewIncident
                || LastSelectedNavigatorItem.Type == EudNavigatorItemType.IncidentViewApprovals
                || LastSelectedNavigatorItem.Type == EudNavigatorItemType.ChangeView
                || LastSelectedNavigatorItem.Type == EudNavigatorItemType.ChangeViewApprovals
                || LastSelectedNavigatorItem.Type == EudNavigatorItemType.PurchaseViewApprovals
                || LastSelectedNavigatorItem.Type == EudNavigatorItemType.ViewPurchase
                || LastSelectedNavigatorItem.Type == EudNavigatorItemType.ViewServiceContracts
                || LastSelectedNavigatorItem.Type == EudNavigatorItemType.ViewServiceRequests
                || LastSelectedNavigatorItem.Type == EudNavigatorItemType.Problems)
            {
                if (NavigatorItemDetailPageTitleTextBox.Text.Trim().Length == 0)
                {
                    errors.Append("<li>The Detail Page Title cannot be blank.</li>");
                    if (!hasSetFocus)
                    {
                        hasSetFocus = true;
                        NavigatorItemDetailPageTitleTextBox.Focus();
                    }
                }
            }
            // Custom is the only type whose URL is required; SubMenu also stores a URL but may
            // leave it blank.
            if (LastSelectedNavigatorItem.Type == EudNavigatorItemType.Custom && NavigatorItemNavigateUrlTextBox.Text.Trim().Length == 0)
            {
                errors.AppendFormat("<li>{0} required.</li>", EmphasizeValue("URL"));
                if (!hasSetFocus)
                {
                    hasSetFocus = true;
                    NavigatorItemNavigateUrlTextBox.Focus();
                }
            }

            // SelectedIndex 0 is the placeholder added in LoadTemplates, so choosing it counts as
            // missing.
            if (LastSelectedNavigatorItem.Type == EudNavigatorItemType.IncidentTemplate && NavigatorItemTemplateDropDownList.SelectedIndex == 0)
            {
                errors.AppendFormat("<li>{0} required.</li>", EmphasizeValue("Template"));
                if (!hasSetFocus)
                {
                    hasSetFocus = true;
                    NavigatorItemTemplateDropDownList.Focus();
                }
            }
            if (LastSelectedNavigatorItem.Type == EudNavigatorItemType.WorkflowTemplate && NavigatorItemWorkflowDropDownList.SelectedIndex == 0)
            {
                errors.AppendFormat("<li>{0} required.</li>", EmphasizeValue("Template"));
                if (!hasSetFocus)
                {
                    hasSetFocus = true;
                    NavigatorItemWorkflowDropDownList.Focus();
                }
            }

            if (LastSelectedNavigatorItem.Type == EudNavigatorItemType.ChangeTemplate && NavigatorItemChangeTemplateDropDownList.SelectedIndex == 0)
            {
                errors.AppendFormat("<li>{0} required.</li>", EmphasizeValue("Template"));
                if (!hasSetFocus)
                {
                    hasSetFocus = true;
                    NavigatorItemChangeTemplateDropDownList.Focus();
                }
            }
            if (LastSelectedNavigatorItem.Type == EudNavigatorItemType.ChangeHierarchyTemplate && NavigatorItemChangeHierarchyTemplateDropDownList.SelectedIndex == 0)
            {
                errors.AppendFormat("<li>{0} required.</li>", EmphasizeValue("Template"));
                if (!hasSetFocus)
                {
                    hasSetFocus = true;
                    NavigatorItemChangeHierarchyTemplateDropDownList.Focus();
                }
            }

            if (LastSelectedNavigatorItem.Type == EudNavigatorItemType.PurchaseTemplate && NavigatorItemPurchaseTemplateDropDownList.SelectedIndex == 0)
            {
                errors.AppendFormat("<li>{0} required.</li>", EmphasizeValue("Template"));
                if (!hasSetFocus)
                {
                    hasSetFocus = true;
                    NavigatorItemPurchaseTemplateDropDownList.Focus();
                }
            }

            //validate the Service Catalog selection
            if (LastSelectedNavigatorItem.Type == EudNavigatorItemType.ServiceCatalogLanding
                && NavigatorItemServiceCatalogDropDownList.SelectedIndex == 0)
            {
                errors.AppendFormat("<li>{0} required.</li>", EmphasizeValue(SERVICE_CATALOG_ITEM_TEXT));
                if (!hasSetFocus)
                {
                    hasSetFocus = true;
                    NavigatorItemServiceCatalogDropDownList.Focus();
                }
            }

            // Hiding the error on success clears messages left by an earlier failed attempt.
            if (errors.Length > 0)
            {
                uxErrorMessage.Text = errors.ToString();
                uxErrorMessage.Show = true;
                // The selection is moved back so that the node shown as selected is the one whose
                // invalid values are in the panel.
                uxTreeView_Navigation.SelectedNode.Selected = false;
                LastSelectedTreeNode.Selected = true;
                return false;
            }
            else
            {
                uxErrorMessage.Show = false;
                return true;
            }
        }
        /// <summary>
        /// Keeps the type dropdown in line with a feature flag. When enable is true the entry is
        /// added if its value is absent; otherwise it is removed if present. Calling it twice gives
        /// the same result as calling it once.
        /// </summary>
        private void HandleNavigatorItem(bool enable, string text, string value)
        {
            if (enable)
            {
                ListItem item = NavigatorItemTypeDropDownList.Items.FindByValue(value);
                if (item == null)
                {
                    NavigatorItemTypeDropDownList.Items.Add(new ListItem(text, value));
                }
            }
            else
            {
                ListItem item = NavigatorItemTypeDropDownList.Items.FindByValue(value);
                if (item != null)
                {
                    NavigatorItemTypeDropDownList.Items.Remove(item);
                }
            }
        }
        /// <summary>
        /// Copies the edit panel into the last selected item. Separators take only Enabled, and
        /// sections take Label and Enabled. All other items also take the target, the icon, the
        /// page title (except Custom and SubMenu) and the type-specific fields chosen by the item's
        /// current type. Last comes a type read from the dropdown, unless _previousSelectedItemType
        /// overrides it.
        /// </summary>
        private void UpdateLastSelectedNavigatorItem()
        {
            if (LastSelectedNavigatorItem.Type != EudNavigatorItemType.Separator)
            {
                LastSelectedNavigatorItem.Label = NavigatorItemLabelTextBox.Text;

                if (LastSelectedNavigatorItem.Type != EudNavigatorItemType.Section)
                {
                    LastSelectedNavigatorItem.Target = (EudNavigatorItemTargetType)int.Parse(NavigatorItemTargetDropDownList.SelectedValue);
                    // The icon is stored with a .png extension whatever the combo value, so a
                    // combo value a.gif is saved as a.png; UpdateNavItemDetailsDisplay later finds
                    // the combo entry by this stored name.
                    LastSelectedNavigatorItem.NavigationIcon = Path.ChangeExtension(uxRadComboBox_Icon.SelectedValue, ".png");

                    //This is not part of Navigator Item and extra property gets added in the xml. Therefore this is an extra 
                    //check not to add this property to any of the above objects i.e URL, SubMenu
                    if ((LastSelectedNavigatorItem.Type != EudNavigatorItemType.Custom) && (LastSelectedNavigatorItem.Type != EudNavigatorItemType.SubMenu))
                    {
                        LastSelectedNavigatorItem.PageTitle = NavigatorItemPageTitleTextBox.Text;
                    }

                    //Setting detail page titles
                    switch (LastSelectedNavigatorItem.Type)
                    {
                        case EudNavigatorItemType.Faq:
                            LastSelectedNavigatorItem.FaqTopicsLabel = NavigatorItemFaqTopicsLabelTextBox.Text;
                            LastSelectedNavigatorItem.DetailPageTitle = NavigatorItemDetailPageTitleTextBox.Text;
                            break;
                        case EudNavigatorItemType.KnowledgeBase:
                            // Feedback and usefulness settings are saved as false whenever the
                            // matching knowledge feature is off, regardless of the toggles.
                            LastSelectedNavigatorItem.FeedbackEnabled = uxToggleButtonNavigatorItemFeedbackEnabled.On && cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseFeedback;
                            LastSelectedNavigatorItem.ShowFeedbackComments = uxToggleButtonNavigatorItemFeedbackCommentsVisible.On && cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseFeedback;
                            LastSelectedNavigatorItem.DetailPageTitle = NavigatorItemDetailPageTitleTextBox.Text;
                            LastSelectedNavigatorItem.UsefulnessEnabled = uxToggleButtonNavigatorItemUsefulnessVisible.On && cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseUsefulness;
                            break;

                        case EudNavigatorItemType.Headlines:
                        case EudNavigatorItemType.IncidentViewApprovals:
                        case EudNavigatorItemType.Problems:
                        case EudNavigatorItemType.ViewIncident:
                        case EudNavigatorItemType.ChangeView:
                        case EudNavigatorItemType.ChangeViewApprovals:
                        case EudNavigatorItemType.ViewPurchase:
                        case EudNavigatorItemType.PurchaseViewApprovals:
                        case EudNavigatorItemType.ChangeSubmit:
                        case EudNavigatorItemType.KnownIssues:
                        case EudNavigatorItemType.ViewServiceContracts:
                        case EudNavigatorItemType.ViewServiceRequests:
                            LastSelectedNavigatorItem.DetailPageTitle = NavigatorItemDetailPageTitleTextBox.Text;
                            break;

                        case EudNavigatorItemType.IncidentTemplate:
                            LastSelectedNavigatorItem.TemplateIdentifier = int.Parse(NavigatorItemTemplateDropDownList.SelectedValue);
                            break;
                        case EudNavigatorItemType.WorkflowTemplate:
                            LastSelectedNavigatorItem.TemplateIdentifier = int.Parse(NavigatorItemWorkflowDropDownList.SelectedValue);
                            break;
                        case EudNavigatorItemType.ChangeTemplate:
                            LastSelectedNavigatorItem.TemplateIdentifier = int.Parse(NavigatorItemChangeTemplateDropDownList.SelectedValue);
                            break;
                        case EudNavigatorItemType.ChangeHierarchyTemplate:
                            LastSelectedNavigatorItem.TemplateIdentifier = int.Parse(NavigatorItemChangeHierarchyTemplateDropDownList.SelectedValue);
                            break;
                        case EudNavigatorItemType.PurchaseTemplate:
                            LastSelectedNavigatorItem.TemplateIdentifier = int.Parse(NavigatorItemPurchaseTemplateDropDownList.SelectedValue);
                            break;
                        case EudNavigatorItemType.ServiceCatalogLanding:
                            LastSelectedNavigatorItem.TemplateIdentifier = int.Parse(NavigatorItemServiceCatalogDropDownList.SelectedValue);
                            break;
                        case EudNavigatorItemType.Custom:
                        case EudNavigatorItemType.SubMenu:
                            LastSelectedNavigatorItem.NavigateUrl = NavigatorItemNavigateUrlTextBox.Text;
                            break;

                    }

                    // The type is set after the switch, so the switch used the item's type from
                    // before this save.
                    if (_previousSelectedItemType != -1)
                    {
                        LastSelectedNavigatorItem.Type = (EudNavigatorItemType)_previousSelectedItemType;
                    }
                    else
                    {
                        LastSelectedNavigatorItem.Type = (EudNavigatorItemType)int.Parse(NavigatorItemTypeDropDownList.SelectedValue);
                    }
                }
            }
            // Enabled is saved for every item type, including separators and sections.
            LastSelectedNavigatorItem.Enabled = uxToggleButtonNavigatorItemEnabled.On;
        }
        /// <summary>
        /// Redraws the edit panel for the selected node, deciding by tree depth rather than item
        /// type. Level 1 is shown as a section with only label and enabled; level 2 and deeper is
        /// shown as a link with icon, type, label, target and whatever fields its type needs; level
        /// 0 hides the panel. HideAllDetailFields runs first, so each branch only has to show what
        /// it needs.
        /// </summary>
        public void UpdateNavItemDetailsDisplay()
        {
            HideAllDetailFields();

            if (uxTreeView_Navigation.SelectedNode.Level == 1)
            {
                uxDiv_NavigationItemDetails.Style.Add("display", "inline");
                NavigatorItemPropertiesHeader.Text = "Section Definition";
                uxDivNavigatorItemLabel.Style.Add("display", "inline");
                NavigatorItemLabelTextBox.Text = SelectedNavigatorItem.Label;
                uxDivNavItemEnabled.Style.Add("display", "inline");
                uxToggleButtonNavigatorItemEnabled.On = SelectedNavigatorItem.Enabled;
            }
            else if (uxTreeView_Navigation.SelectedNode.Level >= 2)
            {
                uxDiv_NavigationItemDetails.Style.Add("display", "inline");
                NavigatorItemPropertiesHeader.Text = "Link Definition";

                uxDivNavigatorItemIcon.Style.Add("display", "inline");
                // Icons are matched by the stored file name; when no entry matches, the previous
                // combo selection and image URL stay as they were.
                RadComboBoxItem selIconItem = uxRadComboBox_Icon.Items.FindItemByValue(SelectedNavigatorItem.NavigationIcon);                
                if (selIconItem != null)
                {
                    selIconItem.Selected = true;
                    uxImageIcon.ImageUrl = selIconItem.Attributes["ImagePath"];
                }
                // The image is hidden while it has no URL, as for the None entry, whose ImagePath
                // is empty.
                uxImageIcon.Style.Add("visibility", string.IsNullOrEmpty(uxImageIcon.ImageUrl)? "hidden":string.Empty);
                
                uxDivNavItemEnabled.Style.Add("display", "inline");
                uxToggleButtonNavigatorItemEnabled.On = SelectedNavigatorItem.Enabled;
                uxDivNavigatorItemType.Style.Add("display", "inline");
                NavigatorItemTypeDropDownList.ClearSelection();

                // A stored type missing from the dropdown because its feature is now off is added
                // back by SelectConditionalNavItemType, so the item still shows its real type.
                ListItem currentNavType = NavigatorItemTypeDropDownList.Items.FindByValue(((int)SelectedNavigatorItem.Type).ToString());
                if (currentNavType != null)
                {
                    currentNavType.Selected = true;
                }
                else
                {
                    //Navigator types should be conditional
                    SelectConditionalNavItemType(SelectedNavigatorItem.Type);
                }

                NavigatorItemLabelTextBox.Text = SelectedNavigatorItem.Label;

                if (SelectedNavigatorItem.Type != EudNavigatorItemType.Separator)
                {
                    uxDivNavigatorItemLabel.Style.Add("display", "inline");
                    uxDivTarget.Style.Add("display", "inline");
                    NavigatorItemTargetDropDownList.ClearSelection();
                    // The item's Target must match a value in the target dropdown, because the
                    // found entry is selected directly.
                    NavigatorItemTargetDropDownList.Items.FindByValue(((int)SelectedNavigatorItem.Target).ToString()).Selected = true;
                    if (SelectedNavigatorItem.Type != EudNavigatorItemType.Custom && SelectedNavigatorItem.Type != EudNavigatorItemType.SubMenu)
                    {
                        uxDivNavigatorItemPateTitle.Style.Add("display", "inline");
                    }
                    // Empty stored titles are replaced by type defaults; for example, a Faq item
                    // with no detail title shows "FAQ". Because the defaults sit in the text
                    // boxes, the next UpdateLastSelectedNavigatorItem saves them into the item.
                    NavigatorItemDetailPageTitleTextBox.Text = SelectedNavigatorItem.DetailPageTitle != string.Empty ? SelectedNavigatorItem.DetailPageTitle : GetNavigatorItemDefaultDetailPageTitle(SelectedNavigatorItem.Type);
                    NavigatorItemPageTitleTextBox.Text = SelectedNavigatorItem.PageTitle != string.Empty ? SelectedNavigatorItem.PageTitle : GetNavigatorItemDefaultPageTitle(SelectedNavigatorItem.Type);

                    switch (SelectedNavigatorItem.Type)
                    {
                        case EudNavigatorItemType.Faq:
                            uxDivDetailPageTitleDetails.Style.Add("display", "inline");
                            uxDivFaqFields.Style.Add("display", "inline");
                            NavigatorItemFaqTopicsLabelTextBox.Text = SelectedNavigatorItem.FaqTopicsLabel != string.Empty ? SelectedNavigatorItem.FaqTopicsLabel : FAQ_DEFAULT_TOPICS_LABEL;
                            break;
                        case EudNavigatorItemType.KnowledgeBase:
                            if (cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseFeedback)
                            {
                                uxDivFeedbackEnabled.Style.Add("display", "inline");
                                uxToggleButtonNavigatorItemFeedbackEnabled.On = SelectedNavigatorItem.FeedbackEnabled;
                                uxToggleButtonNavigatorItemFeedbackCommentsVisible.On = SelectedNavigatorItem.ShowFeedbackComments;
                            }
                            if (cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseUsefulness)
                            {
                                uxDivUsefulnessEnable.Style.Add("display", "inline");
                                uxToggleButtonNavigatorItemUsefulnessVisible.On = SelectedNavigatorItem.UsefulnessEnabled;
                            }
                            break;
                        case EudNavigatorItemType.Headlines:
                        case EudNavigatorItemType.ViewIncident:
                        case EudNavigatorItemType.IncidentViewApprovals:
                        case EudNavigatorItemType.Problems:
                        case EudNavigatorItemType.ChangeView:
                        case EudNavigatorItemType.ChangeViewApprovals:
                        case EudNavigatorItemType.ViewPurchase:
                        case EudNavigatorItemType.KnownIssues:
                        case EudNavigatorItemType.ViewServiceContracts:
                        case EudNavigatorItemType.ViewServiceRequests:
                            uxDivDetailPageTitleDetails.Style.Add("display", "inline");
                            break;
                        case EudNavigatorItemType.IncidentTemplate:
                            uxDivIncidentTemplate.Style.Add("display", "inline");
                            NavigatorItemTemplateDropDownList.ClearSelection();
                            // When TemplateIdentifier is not among the bound values, FindByValue
                            // returns null and the resulting exception is caught, leaving the list
                            // cleared so the placeholder at index 0 shows.
                            try { NavigatorItemTemplateDropDownList.Items.FindByValue(SelectedNavigatorItem.TemplateIdentifier.ToString()).Selected = true; }
                            catch
                            { }
                            break;
                        case EudNavigatorItemType.WorkflowTemplate:
                            uxDivIncidentHierarchyTemplate.Style.Add("display", "inline");
                            NavigatorItemWorkflowDropDownList.ClearSelection();
                            try { NavigatorItemWorkflowDropDownList.Items.FindByValue(SelectedNavigatorItem.TemplateIdentifier.ToString()).Selected = true; }
                            catch
                            { }
                            break;
                        case EudNavigatorItemType.ChangeTemplate:
                            uxDivChangeTemplate.Style.Add("display", "inline");
                            NavigatorItemChangeTemplateDropDownList.ClearSelection();
                            try { NavigatorItemChangeTemplateDropDownList.Items.FindByValue(SelectedNavigatorItem.TemplateIdentifier.ToString()).Selected = true; }
                            catch
                            { }
                            break;
                        case EudNavigatorItemType.ChangeHierarchyTemplate:
                            uxDivChangeHierarchyTemplate.Style.Add("display", "inline");
                            NavigatorItemChangeHierarchyTemplateDropDownList.ClearSelection();
                            try { NavigatorItemChangeHierarchyTemplateDropDownList.Items.FindByValue(SelectedNavigatorItem.TemplateIdentifier.ToString()).Selected = true; }
                            catch
                            { }
                            break;
                        case EudNavigatorItemType.PurchaseTemplate:
                            uxDivPurchaseTemplate.Style.Add("display", "inline");
                            NavigatorItemPurchaseTemplateDropDownList.ClearSelection();
                            try { NavigatorItemPurchaseTemplateDropDownList.Items.FindByValue(SelectedNavigatorItem.TemplateIdentifier.ToString()).Selected = true; }
                            catch
                            { }
                            break;
                        case EudNavigatorItemType.ServiceCatalogLanding:
                            uxDivServiceCatalog.Style.Add("display", "inline");
                            NavigatorItemServiceCatalogDropDownList.ClearSelection();
                            try { NavigatorItemServiceCatalogDropDownList.Items.FindByValue(SelectedNavigatorItem.TemplateIdentifier.ToString()).Selected = true; }
                            catch
                            { }
                            break;
                        case EudNavigatorItemType.Custom:
                        case EudNavigatorItemType.SubMenu:
                            uxDivNavigatorItemNavigateUrl.Style.Add("display", "inline");
                            NavigatorItemNavigateUrlTextBox.Text = SelectedNavigatorItem.NavigateUrl;
                            // Custom and SubMenu links both get the Submenu Definition header.
                            NavigatorItemPropertiesHeader.Text = "Submenu Definition";
                            break;
                    }
                }
                else
                {
                    // Separators show only the type and enabled fields; the icon block shown above
                    // is hidden again.
                    NavigatorItemPropertiesHeader.Text = "Separator Definition";
                    uxDivNavigatorItemIcon.Style.Add("display", "none");
                }
            }
            else if (uxTreeView_Navigation.SelectedNode.Level == 0)  // Hide the detail display for the root node
            {
                uxDiv_NavigationItemDetails.Style.Add("display", "none");
                NavigatorItemPropertiesHeader.Style.Add("display", "none");
            }
        }
        /// <summary>
        /// Default detail page title, chosen by the currently selected item's type; types without a
        /// detail page get an empty string. View and approval lists share their area's singular
        /// title, so ViewIncident and IncidentViewApprovals both give "Incident".
        /// </summary>
        private string GetNavigatorItemDefaultDetailPageTitle(EudNavigatorItemType type)
        {
            string detailPageTitle = "";
            switch (SelectedNavigatorItem.Type)
            {
                case EudNavigatorItemType.Faq:
                    detailPageTitle = FAQ_DEFAULT_DETAIL_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.KnowledgeBase:
                    detailPageTitle = KBASE_DEFAULT_DETAIL_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.Headlines:
                    detailPageTitle = HEADLINES_DEFAULT_DETAIL_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ViewIncident:
                case EudNavigatorItemType.IncidentViewApprovals:
                    detailPageTitle = SUBMIT_INCIDENT_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.Problems:
                    detailPageTitle = PROBLEMS_DEFAULT_DETAIL_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ChangeView:
                case EudNavigatorItemType.ChangeViewApprovals:
                    detailPageTitle = CHANGES_DEFAULT_DETAIL_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.KnownIssues:
                    detailPageTitle = KNOWN_ISSUES_DEFAULT_DETAIL_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ViewPurchase:
                case EudNavigatorItemType.PurchaseViewApprovals:
                    detailPageTitle = VIEW_PURCHASE_DEFAULT_DETAIL_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ViewServiceContracts:
                    detailPageTitle = VIEW_SERVICE_CONTRACT_DEFAULT_DETAIL_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ViewServiceRequests:
                    detailPageTitle = VIEW_SERVICE_REQUEST_DEFAULT_DETAIL_PAGE_TITLE;
                    break;
                default:
                    break;
            }
            return detailPageTitle;
        }
        /// <summary>
        /// Default page title, chosen by the currently selected item's type; unlisted types such as
        /// Custom give an empty string. Submit and template types share the submit title:
        /// IncidentTemplate, SubmitIncident and WorkflowTemplate all give "Incident", and
        /// ChangeSubmit gives the literal "Change".
        /// </summary>
        private string GetNavigatorItemDefaultPageTitle(EudNavigatorItemType type)
        {
            string pageTitle = "";

            switch (SelectedNavigatorItem.Type)
            {
                case EudNavigatorItemType.Faq:
                    pageTitle = FAQ_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.KnowledgeBase:
                    pageTitle = KBASE_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.Headlines:
                    pageTitle = HEADLINES_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.IncidentTemplate:
                case EudNavigatorItemType.SubmitIncident:
                case EudNavigatorItemType.WorkflowTemplate:
                    pageTitle = SUBMIT_INCIDENT_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ViewIncident:
                case EudNavigatorItemType.IncidentViewApprovals:

                    pageTitle = VIEW_INCIDENT_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ChangePassword:
                    pageTitle = CHANGE_PASSWORD_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.FindAnExpert:
                    pageTitle = FIND_EXPERT_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.Register:
                    pageTitle = REGISTER_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.Login:
                    pageTitle = LOGIN_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.Help:
                    pageTitle = HELP_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.Problems:
                    pageTitle = PROBLEMS_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ChangeTemplate:
                case EudNavigatorItemType.ChangeView:
                case EudNavigatorItemType.ChangeViewApprovals:
                case EudNavigatorItemType.ChangeHierarchyTemplate:
                    pageTitle = CHANGES_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ChangeSubmit:
                    pageTitle = "Change";
                    break;
                case EudNavigatorItemType.KnownIssues:
                    pageTitle = KNOWN_ISSUES_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ViewPurchase:
                case EudNavigatorItemType.PurchaseViewApprovals:
                    pageTitle = VIEW_PURCHASE_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.SubmitPurchase:
                case EudNavigatorItemType.PurchaseTemplate:
                    pageTitle = SUBMIT_PURCHASE_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ViewServiceContracts:
                    pageTitle = VIEW_SERVICE_CONTRACT_DEFAULT_PAGE_TITLE;
                    break;
                case EudNavigatorItemType.ServiceCatalogLanding:
                    pageTitle = SERVICE_CATALOG_ITEM_TEXT;
                    break;
                case EudNavigatorItemType.ViewServiceRequests:
                    pageTitle = SERVICE_REQUEST_VIEW_ITEM_TEXT;
                    break;
                case EudNavigatorItemType.ServiceCatalog:
                    pageTitle = SERVICE_CATALOG_LANDING_ITEM_TEXT;
                    break;
                default:
                    break;
            }
            return pageTitle;
        }
        /// <summary>
        /// Hides every optional block of the edit panel. A block added to the panel later must also
        /// be listed here, so that UpdateNavItemDetailsDisplay starts from a fully hidden panel.
        /// </summary>
        private void HideAllDetailFields()
        {
            uxDivNavigatorItemLabel.Style.Add("display", "none");
            uxDivNavigatorItemPateTitle.Style.Add("display", "none");
            uxDivFaqFields.Style.Add("display", "none");
            uxDivDetailPageTitleDetails.Style.Add("display", "none");
            uxDivTarget.Style.Add("display", "none");
            uxDivNavItemEnabled.Style.Add("display", "none");
            uxDivNavigatorItemType.Style.Add("display", "none");
            uxDivNavigatorItemIcon.Style.Add("display", "none");
            uxDivNavigatorItemNavigateUrl.Style.Add("display", "none");
            uxDivIncidentTemplate.Style.Add("display", "none");
            uxDivIncidentHierarchyTemplate.Style.Add("display", "none");
            uxDivChangeTemplate.Style.Add("display", "none");
            uxDivChangeHierarchyTemplate.Style.Add("display", "none");
            uxDivPurchaseTemplate.Style.Add("display", "none");
            uxDivServiceCatalog.Style.Add("display", "none");
            uxDivFeedbackEnabled.Style.Add("display", "none");
            uxDivUsefulnessEnable.Style.Add("display", "none");
        }
        /// <summary>
        /// Adds and selects the dropdown entry for a type that HandleNavigatorItem left out because
        /// its feature is off. The type's integer is matched as a string against the *_ITEM_VALUE
        /// constants. The outer switch covers the incident, problem and change types, and its
        /// default branch checks the purchase, service contract and service catalog types. A type
        /// that matches none of them leaves the dropdown with no selection.
        /// </summary>
        private void SelectConditionalNavItemType(EudNavigatorItemType currentType)
        {
            switch (((int)currentType).ToString())
            {
                case INCIDENT_PENDING_APPROVAL_ITEM_VALUE:
                    ListItem incidentApprovedItem = new ListItem(INCIDENT_PENDING_APPROVAL_ITEM_TEXT, INCIDENT_PENDING_APPROVAL_ITEM_VALUE);
                    NavigatorItemTypeDropDownList.Items.Add(incidentApprovedItem);
                    incidentApprovedItem.Selected = true;
                    break;
                case PROBLEM_ITEM_VALUE:
                    ListItem problemItem = new ListItem(PROBLEM_ITEM_TEXT, PROBLEM_ITEM_VALUE);
                    NavigatorItemTypeDropDownList.Items.Add(problemItem);
                    problemItem.Selected = true;
                    break;
                case CHANGE_PENDING_APPROVAL_ITEM_VALUE:
                    ListItem changePendingApprovalItem = new ListItem(CHANGE_PENDING_APPROVAL_ITEM_TEXT, CHANGE_PENDING_APPROVAL_ITEM_VALUE);
                    NavigatorItemTypeDropDownList.Items.Add(changePendingApprovalItem);
                    changePendingApprovalItem.Selected = true;
                    break;
                case CHANGE_TEMPLATE_ITEM_VALUE:
                    ListItem changeTemplateItem = new ListItem(CHANGE_TEMPLATE_ITEM_TEXT, CHANGE_TEMPLATE_ITEM_VALUE);
                    NavigatorItemTypeDropDownList.Items.Add(changeTemplateItem);
                    changeTemplateItem.Selected = true;
                    break;
                case CHANGE_HIERARCHY_TEMPLATE_ITEM_VALUE:
                    ListItem changeHierarchyTemplate = new ListItem(CHANGE_HIERARCHY_TEMPLATE_ITEM_TEXT, CHANGE_HIERARCHY_TEMPLATE_ITEM_VALUE);
                    NavigatorItemTypeDropDownList.Items.Add(changeHierarchyTemplate);
                    changeHierarchyTemplate.Selected = true;
                    break;
                case CHANGE_VIEW_ITEM_VALUE:
                    ListItem viewChangeItem = new ListItem(CHANGE_VIEW_ITEM_TEXT, CHANGE_VIEW_ITEM_VALUE);
                    NavigatorItemTypeDropDownList.Items.Add(viewChangeItem);
                    viewChangeItem.Selected = true;
                    break;
                case CHANGE_SUBMIT_ITEM_VALUE:
                    ListItem submitChangeItem = new ListItem(CHANGE_SUBMIT_ITEM_TEXT, CHANGE_SUBMIT_ITEM_VALUE);
                    NavigatorItemTypeDropDownList.Items.Add(submitChangeItem);
                    submitChangeItem.Selected = true;
                    break;
                default:
                    // The inner switch reads SelectedNavigatorItem.Type, which is the same type as
                    // currentType when called from UpdateNavItemDetailsDisplay.
                    switch (((int)SelectedNavigatorItem.Type).ToString())
                    {
                        case PURCHASE_VIEW_ITEM_VALUE:
                            ListItem purchasesItem = new ListItem(PURCHASE_VIEW_ITEM_TEXT, PURCHASE_VIEW_ITEM_VALUE);
                            NavigatorItemTypeDropDownList.Items.Add(purchasesItem);
                            purchasesItem.Selected = true;
                            break;
                        case PURCHASE_SUBMIT_ITEM_VALUE:
                            ListItem submitPurchaseRequestItem = new ListItem(PURCHASE_SUBMIT_ITEM_TEXT, PURCHASE_SUBMIT_ITEM_VALUE);
                            NavigatorItemTypeDropDownList.Items.Add(submitPurchaseRequestItem);
                            submitPurchaseRequestItem.Selected = true;
                            break;
                        case PURCHASE_PENDING_APPROVAL_ITEM_VALUE:
                            ListItem purchasesPendingApprovalItem = new ListItem(PURCHASE_PENDING_APPROVAL_ITEM_TEXT, PURCHASE_PENDING_APPROVAL_ITEM_VALUE);
                            NavigatorItemTypeDropDownList.Items.Add(purchasesPendingApprovalItem);
                            purchasesPendingApprovalItem.Selected = true;
                            break;
                        case PURCHASE_TEMPLATE_ITEM_VALUE:
                            ListItem purchaseRequestTemplateItem = new ListItem(PURCHASE_TEMPLATE_ITEM_TEXT, PURCHASE_TEMPLATE_ITEM_VALUE);
                            NavigatorItemTypeDropDownList.Items.Add(purchaseRequestTemplateItem);
                            purchaseRequestTemplateItem.Selected = true;
                            break;
                        case SERVICE_CONTRACT_VIEW_ITEM_VALUE:
                            ListItem viewServiceContractItem = new ListItem(SERVICE_CONTRACT_VIEW_ITEM_TEXT, SERVICE_CONTRACT_VIEW_ITEM_VALUE);
                            NavigatorItemTypeDropDownList.Items.Add(viewServiceContractItem);
                            viewServiceContractItem.Selected = true;
                            break;
                        case SERVICE_CATALOG_ITEM_VALUE:
                            ListItem SelectedCatalogItem = new ListItem(SERVICE_CATALOG_ITEM_TEXT, SERVICE_CATALOG_ITEM_VALUE);
                            NavigatorItemTypeDropDownList.Items.Add(SelectedCatalogItem);
                            SelectedCatalogItem.Selected = true;
                            break;
                        case SERVICE_REQUEST_VIEW_ITEM_VALUE:
                            ListItem viewServiceRequestItem = new ListItem(SERVICE_REQUEST_VIEW_ITEM_TEXT, SERVICE_REQUEST_VIEW_ITEM_VALUE);
                            NavigatorItemTypeDropDownList.Items.Add(viewServiceRequestItem);
                            viewServiceRequestItem.Selected = true;
                            break;
                        case SERVICE_CATALOG_LANDING_ITEM_VALUE:
                            ListItem selectedItem = new ListItem(SERVICE_CATALOG_LANDING_ITEM_TEXT, SERVICE_CATALOG_LANDING_ITEM_VALUE);
                            NavigatorItemTypeDropDownList.Items.Add(selectedItem);
                            selectedItem.Selected = true;
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Wraps the value in strong tags for display in the error list.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string EmphasizeValue(object value)
        {
            return string.Format("<strong>{0}</strong>", value);
        }
    }
}

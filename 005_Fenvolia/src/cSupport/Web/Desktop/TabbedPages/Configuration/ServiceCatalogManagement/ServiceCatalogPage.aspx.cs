/*
 * Runs the Web Forms page that edits one service catalog and its tree of service catalog entries.
 * On the first request the catalog is loaded by the ID query string value, or created new, and
 * kept in a per-page session bag whose GUID key travels in ViewState. Postbacks reuse those
 * in-memory objects, so edits to entries touch only the session copies until Save writes the
 * catalog, each root entry and any pending deletions through the services. The tree shows one root
 * entry at a time, chosen from a dropdown. Each node is shown either read-only by ShowNodeDetails
 * or as an editable form by InitEditPanel. The same page also handles group access, images, which
 * are resized and stored at once, and a dependencies dialog that moves entries between two grids
 * backed by session collections.
 */
using System;
using System.Collections.Generic; 
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.Collections;
using Fenvolia.Desktop.UserControls.Configuration;
using Fenvolia.Exceptions;
using Fenvolia.Web.UI.WebControls;
using Telerik.Web.UI;
using ConfigurationItem = Fenvolia.cSupport.Entities.ConfigurationItem;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ServiceCatalogManagement
{
    public partial class ServiceCatalogPage : LicensedPageBase
    {
        /// <summary>
        /// This is the ViewState key that holds the GUID string. The GUID string is the actual
        /// Session key for this page instance's items.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.ServiceCatalog.SessionKey";
        /// <summary>
        /// Caches the session bag for the length of one request. A new page object is built on
        /// every request, so the cache starts out null each time and is filled again from Session.
        /// </summary>
        private ListDictionary _sessionItems;
        /// <summary>
        /// Caches the catalog for one request. The copy that lasts across postbacks is the one in
        /// SessionItems["CurrentServiceCatalog"].
        /// </summary>
        private ServiceCatalog _currentServiceCatalog;
                
        #region Properties

        /// <summary>
        /// A GUID is created the first time it is needed and kept in ViewState, so it comes back
        /// with each postback. Two browser tabs on this page therefore get separate session bags.
        /// If ViewState is lost, a new GUID is made and the earlier session items can no longer be
        /// reached.
        /// </summary>
        private string SessionKey
        {
            get
            {
                // The type check covers two cases: the key is missing (null), or it holds
                // something other than a string. In both cases a fresh key is generated.
                if (!(ViewState[SESSION_KEY] is string))
                {
                    Guid key = Guid.NewGuid();
                    ViewState.Add(SESSION_KEY, key.ToString());
                }

                return ViewState[SESSION_KEY] as string;
            }
        }

        /// <summary>
        /// The dictionary is put into Session as soon as it is created. Later writes into the
        /// dictionary are then seen on the next request without assigning to Session again.
        /// </summary>
        private ListDictionary SessionItems
        {
            get
            {
                if (_sessionItems == null)
                {
                    // After the session expires, this branch builds an empty bag.
                    // CurrentServiceCatalog notices that its entry is missing and sends the user
                    // to the expiry page.
                    if (Session[SessionKey] is ListDictionary)
                        _sessionItems = Session[SessionKey] as ListDictionary;
                    else
                        Session[SessionKey] = _sessionItems = new ListDictionary();
                }

                return _sessionItems;
            }
        }

        /// <summary>
        /// On a first request with an ID, the catalog is loaded with the name and group type of
        /// each group that has access. Without an ID a new catalog is created. int.Parse throws if
        /// the ID is not numeric. On a postback the catalog must already be in the session bag.
        /// Otherwise the user is redirected to the session-expired error page with the current URL
        /// attached, and endResponse true stops the rest of the request.
        /// </summary>
        private ServiceCatalog CurrentServiceCatalog
        {
            get
            {
                if (_currentServiceCatalog == null)
                {
                    if (!Page.IsPostBack)
                    {
                        if (Request.QueryString["ID"] != null)
                        {
                            var loadSpan = new ServiceCatalogLoadSpan(true);
                            loadSpan.GroupsWithAccess.Name.Load = true;
                            loadSpan.GroupsWithAccess.GroupType.Load = true;

                            _currentServiceCatalog = ServiceCatalogService.Get(int.Parse(Request.QueryString["ID"]), loadSpan);
                        }
                        else
                            _currentServiceCatalog = new ServiceCatalog();

                        // The catalog is stored here because postbacks skip the database load.
                        // They work on this same instance, and HandlePostBack copies the form
                        // values into it.
                        SessionItems["CurrentServiceCatalog"] = _currentServiceCatalog;
                    }
                    else if (SessionItems["CurrentServiceCatalog"] is ServiceCatalog)
                        _currentServiceCatalog = SessionItems["CurrentServiceCatalog"] as ServiceCatalog;
                    else
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                }

                return _currentServiceCatalog;
            }
            // Keeps the session copy in step with the per-request cache, so an assigned catalog
            // survives to the next postback.
            set
            {
                _currentServiceCatalog = value;
                SessionItems["CurrentServiceCatalog"] = _currentServiceCatalog;
            }
        }

        /// <summary>
        /// Temporary ids for nodes that have not been saved are kept in a hidden field so they
        /// survive postbacks. Each add uses the current value and then decrements it. For example,
        /// if the field holds -1, the new node gets -1 and the next one gets -2. int.Parse throws
        /// if the field is empty or not a number.
        /// </summary>
        public int MadeUpId
        {
            get { return int.Parse(uxHiddenField_MadeUpId.Value); }
            set { uxHiddenField_MadeUpId.Value = value.ToString(); }
        }

        /// <summary>
        /// Holds the ActiveId of the entry being shown or edited. This may be a saved id or a
        /// made-up one. CurrentEditEntry and the update and cancel handlers find the entry and its
        /// tree node through this value.
        /// </summary>
        public int EditId
        {
            get { return int.Parse(uxHiddenField_EditId.Value); }
            set { uxHiddenField_EditId.Value = value.ToString(); }
        }

        /// <summary>
        /// Set to 0 for a newly added node. ShowNodeDetails sets it to the number of children that
        /// are not radio buttons. Like the other hidden-field properties, it throws on an empty
        /// value.
        /// </summary>
        public int CurrentEntryChildCount
        {
            get { return int.Parse(uxHiddenField_ChildrenCount.Value); }
            set { uxHiddenField_ChildrenCount.Value = value.ToString(); }
        }

        /// <summary>
        /// Finds the root entry shown in the tree by matching the first tree node's value against
        /// ActiveId in RootEntries. When the tree is empty, or Find returns null because nothing
        /// matches, a new empty entry is returned instead of null. Changes made to that fallback
        /// object are not kept anywhere.
        /// </summary>
        public ServiceCatalogEntry RootEntry
        {
            get
            {
                var rootSce = new ServiceCatalogEntry();

                RadTreeNode rootNode = null;
                if(uxRadTreeView_Configure.Nodes.Count > 0)
                    rootNode = uxRadTreeView_Configure.Nodes[0];

                if(rootNode != null)
                    rootSce = RootEntries.Find(sce => sce.ActiveId == int.Parse(rootNode.Value));

                if(rootSce == null)
                    rootSce = new ServiceCatalogEntry();

                return rootSce;
            }
        }

        /// <summary>
        /// The top-level entries of the catalog, kept in the session bag. The first read with
        /// nothing stored creates and stores an empty collection. LoadServiceCatalogEntries
        /// replaces the whole collection, and uxLinkButton_New_Click appends unsaved roots to it.
        /// </summary>
        public ServiceCatalogEntryCollection RootEntries
        {
            get
            {
                if(SessionItems["RootEntries"] == null)
                {
                    var tempCollection = new ServiceCatalogEntryCollection();
                    SessionItems["RootEntries"] = tempCollection;
                    return tempCollection;
                }

                return (ServiceCatalogEntryCollection) SessionItems["RootEntries"];
            }
            set { SessionItems["RootEntries"] = value; }
        }

        /// <summary>
        /// Looks up EditId in the hierarchy under RootEntry on every read. It returns the entry
        /// object held in the session tree, so property changes made through it last across
        /// postbacks and are picked up by Save.
        /// </summary>
        public ServiceCatalogEntry CurrentEditEntry
        {
            get { return ServiceCatalogEntryService.GetEntryFromHierarchyById(RootEntry, EditId); }
        }

        /// <summary>
        /// The working list for the Dependencies grid in the dialog. Moving rows changes only this
        /// list. The entry's Dependencies are replaced only when Apply is clicked.
        /// </summary>
        public ServiceCatalogEntryCollection CurrentDependencies
        {
            get
            {
                if(SessionItems["CurrentDependencies"] == null)
                {
                    var tempCol = new ServiceCatalogEntryCollection();
                    SessionItems["CurrentDependencies"] = tempCol;
                    return tempCol;
                }

                return (ServiceCatalogEntryCollection) SessionItems["CurrentDependencies"];
            }
            set { SessionItems["CurrentDependencies"] = value; }
        }

        /// <summary>
        /// The candidate list for the Dependees grid. ShowDependenciesDialog fills it with the
        /// edited entry's Descendents, and removing a dependency adds that entry back here.
        /// </summary>
        public ServiceCatalogEntryCollection CurrentDependees
        {
            get
            {
                if(SessionItems["CurrentDependees"] == null)
                {
                    var tempCol = new ServiceCatalogEntryCollection();
                    SessionItems["CurrentDependees"] = tempCol;
                    return tempCol;
                }

                return (ServiceCatalogEntryCollection) SessionItems["CurrentDependees"];
            }
            set { SessionItems["CurrentDependees"] = value; }
        }

        /// <summary>
        /// Parses the hidden field, which holds ids each followed by a colon. For example, "12:-3:"
        /// gives [12, -3], and RemoveEmptyEntries drops the empty piece after the last colon. A new
        /// list is built on every read, and any piece that is not numeric makes int.Parse throw.
        /// </summary>
        public List<int> DeleteIds
        {
            get
            {
                var returnList = new List<int>();

                if (uxHiddenField_DeleteIds.Value != string.Empty)
                {
                    string[] deleteIds = uxHiddenField_DeleteIds.Value.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    foreach (var t in deleteIds)
                    {
                        returnList.Add(int.Parse(t));
                    }
                }

                return returnList;
            }
        }

        /// <summary>
        /// Lower-cases the browser name reported by Request.Browser and matches a substring, so any
        /// reported name containing either word counts.
        /// </summary>
        public bool IsFirefoxOrSafari
        {
            get { return Request.Browser.Browser.ToLower().Contains("firefox") || Request.Browser.Browser.ToLower().Contains("safari"); }
        }

        public bool IsFirefox
        {
            get { return Request.Browser.Browser.ToLower().Contains("firefox"); }
        }
        #endregion //Properties

        #region Event Handlers

        #region Page Events

        /// <summary>
        /// A first request builds the catalog position list, fills the catalog fields, binds the
        /// template lists, loads the entry tree and hides features that are not licensed. A
        /// postback only copies the name and position back into the session catalog. This runs
        /// before any control event handler.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {
                //Make sure to clear this out to deal with bug in telerik - parentNode null in RadTreeViewContextMenu_ItemClick
                if(SessionItems["RootEntry"] != null)
                    SessionItems["RootEntry"] = null;

                //Fill the position dropdown list
                int catalogCount = ServiceCatalogCollectionService.GetCount();
                // A new catalog takes one more slot than the catalogs already saved. For example,
                // with 3 saved catalogs the list offers 1 to 4, and a new catalog defaults to the
                // last one, 4.
                catalogCount += CurrentServiceCatalog.IsNew ? 1 : 0;

                for (int i = 1; i <= catalogCount; i++)
                {
                    uxDropDownList_Position.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }

                // Existing catalogs get their saved values and a Delete button. New catalogs keep
                // the last position selected.
                if (!CurrentServiceCatalog.IsNew)
                {
                    LoadFieldValues();

                    uxButton_Delete.Visible = true;
                }
                else
                    uxDropDownList_Position.SelectedIndex = uxDropDownList_Position.Items.Count - 1;


                // The template lists are bound before the entry tree loads. That load ends in
                // ClearEditPanel, which clears selections on these lists.
                LoadEditEntryPanelEntities();

                LoadServiceCatalogEntries();

                #region Licensing Hiding and Displaying

                //Hide the templates if change is unlicensed.
                if(!SysConfig.Global.UseChangeManagement)
                {
                    // Option "0" is the change template choice and "1" the purchase choice;
                    // uxButton_UpdateEntry_Click maps those values to ChangeTemplate and
                    // PurchaseTemplate. When both features are off, both options are removed and
                    // both lists are hidden.
                    uxRadioButtonList_EditTemplate.Items.Remove(uxRadioButtonList_EditTemplate.Items.FindByValue("0"));
                    uxDropDownList_ChangeTemplates.Visible = false;
                    uxDropDownList_PurchaseTemplates.Visible = SysConfig.Global.UsePurchasing;
                }

                if(!SysConfig.Global.UsePurchasing)
                {
                    uxRadioButtonList_EditTemplate.Items.Remove(uxRadioButtonList_EditTemplate.Items.FindByValue("1"));
                    uxDropDownList_ChangeTemplates.Visible = SysConfig.Global.UseChangeManagement;
                    uxDropDownList_PurchaseTemplates.Visible = false;
                }

                uxDiv_ConfigurationItem.Visible = SysConfig.Global.UseCMDB;

                #endregion //Licensing Hiding and Displaying
            }
            else
                HandlePostBack();

            // Recomputed on every request because clicks change the tree selection. Handlers that
            // change the selection later set this value again themselves.
            uxPlaceHolder_NodeActions.Visible = uxRadTreeView_Configure.SelectedNode != null;
        }

        #endregion //Page Events

        #region Service Catalogs and Configuration Tree

        /// <summary>
        /// Loads the entries of this catalog that have no parent, sorted by Position and using the
        /// deep load span. The result replaces RootEntries in session and fills the root dropdown.
        /// Any unsaved temporary entries from the previous collection are discarded.
        /// </summary>
        private void LoadServiceCatalogEntries()
        {
            var query = new EntityQuery();
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Parent.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null));
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "ServiceCatalog.Identifier", EntityQuery.SearchFilterCondition.Is, CurrentServiceCatalog.Identifier));
            query.SortExpression = "Position";

            RootEntries = ServiceCatalogEntryCollectionService.Get(query, GetServiceCatalogEntryLoadSpan());

            uxDropDownList_RootServiceCatalogEntries.DataSource = RootEntries;
            uxDropDownList_RootServiceCatalogEntries.DataBind();

            // DataBind does not raise SelectedIndexChanged, so the handler is called directly.
            // That binds the tree for whichever root the dropdown now shows.
            uxDropDownList_RootServiceCatalogEntries_SelectedIndexChanged(uxDropDownList_RootServiceCatalogEntries, new EventArgs());

            // Expand All and Collapse All appear only when a root is selected. The separators
            // appear when at least one root exists.
            uxLinkButton_ExpandAll.Visible = uxLinkButton_CollapseAll.Visible = uxDropDownList_RootServiceCatalogEntries.SelectedValue != string.Empty;
            uxLabel_Separator1.Visible = uxLabel_Separator2.Visible = uxDropDownList_RootServiceCatalogEntries.Items.Count > 0;
        }

        /// <summary>
        /// Lists what is loaded with each entry and its Children: the catalog, the names of
        /// templates, configuration items and groups, group types, image and thumbnail data, and
        /// dependency and dependent names. The display and edit panels read all of these from the
        /// session copies.
        /// </summary>
        private static ServiceCatalogEntryLoadSpan GetServiceCatalogEntryLoadSpan()
        {
            var loadSpan = new ServiceCatalogEntryLoadSpan(true);
            loadSpan.ServiceCatalog.Load = true;
            loadSpan.ChangeTemplate.Name.Load = true;
            loadSpan.ConfigurationItem.Name.Load = true;
            loadSpan.PurchaseTemplate.Name.Load = true;
            loadSpan.GroupsWithAccess.Name.Load = true;
            loadSpan.GroupsWithAccess.GroupType.Load = true;
            loadSpan.ServiceCatalogEntryImage.ImageData.Load = true;
            loadSpan.ServiceCatalogEntryThumbnail.ImageData.Load = true;
            loadSpan.Dependencies.Name.Load = true;
            loadSpan.Dependencies.ChangeTemplate.Name.Load = true;
            loadSpan.Dependencies.PurchaseTemplate.Name.Load = true;
            loadSpan.Dependents.Name.Load = true;

            loadSpan.Children.LoadAllProperties();
            loadSpan.Children.ChangeTemplate.Name.Load = true;
            loadSpan.Children.ConfigurationItem.Name.Load = true;
            loadSpan.Children.PurchaseTemplate.Name.Load = true;
            loadSpan.Children.ServiceCatalog.Load = true;
            loadSpan.Children.GroupsWithAccess.Name.Load = true;
            loadSpan.Children.GroupsWithAccess.GroupType.Load = true;
            loadSpan.Children.ServiceCatalogEntryImage.ImageData.Load = true;
            loadSpan.Children.ServiceCatalogEntryThumbnail.ImageData.Load = true;
            loadSpan.Children.Dependencies.Name.Load = true;
            loadSpan.Children.Dependencies.ChangeTemplate.Name.Load = true;
            loadSpan.Children.Dependencies.PurchaseTemplate.Name.Load = true;
            loadSpan.Children.Dependents.Name.Load = true;

            return loadSpan;
        }

        /// <summary>
        /// Loads the chosen root again from the database with all child properties. The tree is
        /// bound to the list returned by GetServiceCatalogEntriesForEntry, while the edit handlers
        /// use the session copies in RootEntries. An empty selection leaves the tree untouched. The
        /// method never reads sender or e, so callers pass null or other controls freely.
        /// </summary>
        protected void uxDropDownList_RootServiceCatalogEntries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uxDropDownList_RootServiceCatalogEntries.SelectedValue != string.Empty)
            {
                var loadSpan = new ServiceCatalogEntryLoadSpan(true);
                loadSpan.Children.LoadAllProperties();

                ServiceCatalogEntry rootEntry = ServiceCatalogEntryService.Get(int.Parse(uxDropDownList_RootServiceCatalogEntries.SelectedValue), loadSpan);
                uxRadTreeView_Configure.DataSource = ServiceCatalogEntryCollectionService.GetServiceCatalogEntriesForEntry(rootEntry);
                uxRadTreeView_Configure.DataBind();
                uxRadTreeView_Configure.ExpandAllNodes();

                // After a rebind the edit panel is reset and hidden, so fields from an entry under
                // another root are never left on screen.
                ClearEditPanel();
                ToggleEditDiv(false);
                uxPlaceHolder_NodeActions.Visible = uxRadTreeView_Configure.SelectedNode != null;
            }
        }

        #endregion //Service Catalogs and Configuration Tree

        #region Edit Div

        /// <summary>
        /// When change management is on, the change template list holds regular and workflow
        /// templates together. When purchasing is on, the purchase template list is filled. A
        /// feature that is off leaves its list empty, which is why the add handlers check
        /// Items.Count before reading SelectedValue.
        /// </summary>
        private void LoadEditEntryPanelEntities()
        {
            var query = new EntityQuery();
            query.SortExpression = "Name";

            if(SysConfig.Global.UseChangeManagement)
            {
                var cmLoadSpan = new ChangeTemplateLoadSpan();
                cmLoadSpan.Name.Load = true;

                ChangeTemplateCollection cmTemplates = ChangeTemplateCollectionService.Get(cmLoadSpan);
                ChangeTemplateCollection wfTemplates = ChangeTemplateCollectionService.GetWorkflowTemplates(cmLoadSpan);

                // Merging and then sorting produces one alphabetical list of both template kinds.
                cmTemplates.Merge(wfTemplates);
                cmTemplates.Sort("Name");

                uxDropDownList_ChangeTemplates.DataSource = cmTemplates;
                uxDropDownList_ChangeTemplates.DataBind();
            }

            if(SysConfig.Global.UsePurchasing)
            {
                var poQuery = new EntityQuery();
                poQuery.SortExpression = "Name";

                var poLoadSpan = new PurchaseTemplateLoadSpan();
                poLoadSpan.Name.Load = true;

                uxDropDownList_PurchaseTemplates.DataSource = PurchaseTemplateCollectionService.Get(poQuery, poLoadSpan);
                uxDropDownList_PurchaseTemplates.DataBind();
            }
        }

        /// <summary>
        /// Flips the current visibility. uxButton_UpdateEntry_Click relies on this to hide the
        /// panel that was open during editing.
        /// </summary>
        private void ToggleEditDiv()
        {
            uxDiv_EditEntry.Visible = !uxDiv_EditEntry.Visible;

            //Focus the Textbox
            if(uxDiv_EditEntry.Visible)
                uxTextBox_EditName.Focus();
        }

        /// <summary>
        /// Sets visibility outright and moves focus to the name box only when the panel is shown.
        /// </summary>
        private void ToggleEditDiv(bool visible)
        {
            uxDiv_EditEntry.Visible = visible;

            //Focus the Textbox
            if(visible)
                uxTextBox_EditName.Focus();
        }

        /// <summary>
        /// Starts a new root entry. The tree is cleared and a single placeholder node is added. The
        /// same made-up value goes on the node, EditId and the temporary entry's MadeUpId, so later
        /// lookups by node value can reach the entry. The entry is appended to RootEntries, given a
        /// root dropdown item and a new last position, and opened in edit mode.
        /// </summary>
        protected void uxLinkButton_New_Click(object sender, EventArgs e)
        {
            //Clear the tree and add a temp node.
            uxRadTreeView_Configure.Nodes.Clear();

            // The node takes the current value before the decrement, so EditId and the node value
            // match.
            var newNode = new RadTreeNode("New Node", MadeUpId.ToString());
            EditId = MadeUpId;
            MadeUpId -= 1;

            uxRadTreeView_Configure.Nodes.Add(newNode);

            //Set the text in the template label
            var nodeLabel = (Label) newNode.FindControl("uxLabel_uxRadTreeView_Configure_NodeTemplate");
            // The node template renders its own label and images, so the text and image visibility
            // are set on those controls directly.
            nodeLabel.Text = newNode.Text;

            //Set the group access image to invisible.
            var hasGroupsImage = (System.Web.UI.WebControls.Image) newNode.FindControl("uxImage_uxRadTreeView_Configure_NodeTemplate");
            hasGroupsImage.Visible = false;

            hasGroupsImage = (System.Web.UI.WebControls.Image) newNode.FindControl("uxImage_uxRadTreeView_GroupAccess_NodeTemplate");
            hasGroupsImage.Visible = false;

            //Set the child count to 0.
            CurrentEntryChildCount = 0;

            //Toggle the button and edit boxes
            ToggleEditDiv(true);

            //Clear any dependency info
            ScriptManager.RegisterStartupScript(Page, GetType(), string.Format("toggleEditDiv_{0}", DateTime.Now.Ticks), "toggleEditDiv(false, 'none');", true);

            //Create a temporary entry
            var tempEntry = new ServiceCatalogEntry();
            tempEntry.MadeUpId = EditId;
            tempEntry.ServiceCatalog = new ServiceCatalog(CurrentServiceCatalog.Identifier);
            tempEntry.Name = "New Node";
            tempEntry.Required = false;
            tempEntry.IsRadioButton = false;

            // The default template is a change template when that feature is on and the list has
            // items, otherwise a purchase template. An unchanged dropdown reports its first item
            // as SelectedValue.
            if(SysConfig.Global.UseChangeManagement && uxDropDownList_ChangeTemplates.Items.Count > 0)
                tempEntry.ChangeTemplate = new ChangeTemplate(int.Parse(uxDropDownList_ChangeTemplates.SelectedValue));
            else if(SysConfig.Global.UsePurchasing && uxDropDownList_PurchaseTemplates.Items.Count > 0)
                tempEntry.PurchaseTemplate = new PurchaseTemplate(int.Parse(uxDropDownList_PurchaseTemplates.SelectedValue));
            
            // Adding the entry to the session collection is what makes Save persist it, because
            // Save walks RootEntries.
            RootEntries.Add(tempEntry);

            //Set the ID and name of the editing controls.
            InitEditPanel(newNode, tempEntry);
            LoadEntryImage(tempEntry);

            uxDropDownList_RootServiceCatalogEntries.Items.Add(new ListItem(newNode.Text, newNode.Value.ToString()));
            uxDropDownList_RootServiceCatalogEntries.ClearSelection();

            // The new root takes position count + 1. For example, with positions 1 to 3 already
            // listed, "4" is added and index 3 is selected. The same index is then selected in the
            // root dropdown, which relies on both lists having one item per root in the same
            // order.
            int newPosition = uxDropDownList_EditPosition.Items.Count + 1;
            uxDropDownList_EditPosition.ClearSelection();
            uxDropDownList_EditPosition.Items.Add(new ListItem(newPosition.ToString(), newPosition.ToString()));
            uxDropDownList_EditPosition.SelectedIndex = newPosition - 1;

            uxDropDownList_RootServiceCatalogEntries.SelectedIndex = newPosition - 1;

            uxLinkButton_ExpandAll.Visible = uxLinkButton_CollapseAll.Visible = uxDropDownList_RootServiceCatalogEntries.SelectedValue != string.Empty;

            uxButton_ClearSelectedConfigurationItem.Visible = false;

            uxLabel_Separator1.Visible = uxLabel_Separator2.Visible = uxDropDownList_RootServiceCatalogEntries.Items.Count > 0;
        }

        /// <summary>
        /// Fills the catalog name and selects its saved position when that value is in the list. It
        /// then fills the entry position list with 1 to RootServices.Count; for example, 3 root
        /// services give "1", "2" and "3".
        /// </summary>
        private void LoadFieldValues()
        {
            uxTextBox_Name.Text = CurrentServiceCatalog.Name;
            uxDropDownList_Position.ClearSelection();

            ListItem item = uxDropDownList_Position.Items.FindByValue(CurrentServiceCatalog.Position.ToString());
            if (item != null)
                item.Selected = true;

            //Fill the edit position dropdown list
            for(int i = 0; i < CurrentServiceCatalog.RootServices.Count; i++)
            {
                string value = (i + 1).ToString();
                uxDropDownList_EditPosition.Items.Add(new ListItem(value, value));
            }
        }

        /// <summary>
        /// Runs in Page_Load before the control events. As a result, Save and the other handlers
        /// see the name and position the user last typed.
        /// </summary>
        private void HandlePostBack()
        {
            CurrentServiceCatalog.Name = uxTextBox_Name.Text;
            CurrentServiceCatalog.Position = int.Parse(uxDropDownList_Position.SelectedValue);
        }

        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            Save(true, null);
        }

        /// <summary>
        /// Save requires a name and otherwise shows a client alert without saving. The catalog is
        /// saved first so that it has an identifier. Then each root entry is pointed at the catalog
        /// and saved with the pending delete ids and the clicked node's id, or 0 when there is
        /// none. With redirect set, the user returns to the configuration list. Otherwise the tree
        /// reloads and the newly created node, if any, is selected and shown.
        /// </summary>
        private void Save(bool redirect, RadTreeNode clickedNode)
        {
            try
            {
                if (string.IsNullOrEmpty(uxTextBox_Name.Text))
                {
                    ScriptManager.RegisterStartupScript(Page, GetType(), "nameRequiredJS", "alert('A Name is required.');", true);
                    uxTextBox_Name.Focus();
                    return;
                }
                
                ServiceCatalogService.Save(CurrentServiceCatalog);

                //Create a new service catalog entry if necessary
                int newActiveId = 0;
                foreach (ServiceCatalogEntry rootEntry in RootEntries)
                {
                    // A root created before the catalog was first saved still refers to a catalog
                    // that was new at the time. It is pointed at the identifier just assigned.
                    if (rootEntry.ServiceCatalog.IsNew)
                        rootEntry.ServiceCatalog = new ServiceCatalog(CurrentServiceCatalog.Identifier);

                    // Root entries are never required or radio buttons. InitEditPanel hides those
                    // options for roots, and this enforces the same rule before saving.
                    rootEntry.Required = rootEntry.IsRadioButton = false;
                    // newActiveId is passed by reference across every iteration, so whatever the
                    // service last sets it to is used below to find the new node. It stays 0 when
                    // no entry was created.
                    ServiceCatalogEntryService.SaveRootServiceCatalogEntry(rootEntry, DeleteIds, clickedNode == null ? 0 : int.Parse(clickedNode.Value), ref newActiveId);
                }

                if (redirect)
                    Response.Redirect("../ViewConfigDocuments.aspx?menuid=serviceCatalogs");
                else
                {
                    //reload the catalog tree
                    LoadServiceCatalogEntries();

                    //"Select" the new node if there is one. There won't be a new node if we edited an existing node.
                    if (newActiveId > 0)
                    {
                        //Get the new entry
                        ServiceCatalogEntry newEntry = new ServiceCatalogEntry(newActiveId);
                        // Parent must be loaded, because the loop below climbs from the new entry
                        // to its top-level ancestor through Parent.Identifier.
                        newEntry.LoadSpan.Parent.Load = true;

                        //Get the top most parent
                        while (!newEntry.Parent.IsNew)
                            newEntry = new ServiceCatalogEntry(newEntry.Parent.Identifier, newEntry.LoadSpan);

                        if (!newEntry.IsNew)
                        {
                            //Find the item in the dropdown list
                            ListItem listItem = uxDropDownList_RootServiceCatalogEntries.Items.FindByValue(newEntry.Identifier.ToString());
                            if (listItem != null)
                            {
                                uxDropDownList_RootServiceCatalogEntries.ClearSelection();
                                listItem.Selected = true;
                                // The tree may be showing a different root, so it is rebound for
                                // this root before FindNodeByValue searches it.
                                uxDropDownList_RootServiceCatalogEntries_SelectedIndexChanged(uxDropDownList_RootServiceCatalogEntries, new EventArgs());
                            }

                            //Find the item in the tree
                            RadTreeNode treeNode = uxRadTreeView_Configure.FindNodeByValue(newActiveId.ToString());
                            if (treeNode != null)
                            {
                                uxRadTreeView_Configure.ClearSelectedNodes();
                                treeNode.Selected = true;
                                treeNode.Expanded = true;
                                treeNode.ExpandParentNodes();
                                // The new node is opened in read-only detail mode with the edit
                                // panel shown.
                                ShowNodeDetails(treeNode, true);
                            }
                        }
                    }

                    uxPlaceHolder_NodeActions.Visible = uxRadTreeView_Configure.SelectedNode != null;
                }
            }
            catch (DuplicateEntryException gex)
            {
                // The name comes from the exception's parameters and is JavaScript-encoded, so
                // quotes inside it do not end the alert's string literal.
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "duplicateEntryJS", string.Format("alert('A service with the name \"{0}\" already exists.')", HttpUtility.JavaScriptStringEncode(Convert.ToString(gex.Parameters.Get("Name")))), true);
			}
			catch (FenvoliaConstraintException)
			{
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "sceConstraintExceptionJS", "alert('The selected entry cannot be deleted because it is being used by another feature in iSupport.');", true);
                // Rebinding from the database puts the tree back to the stored state after the
                // rejected change.
                uxDropDownList_RootServiceCatalogEntries_SelectedIndexChanged(null, null);
            }
        }
		
		/// <summary>
		/// Deletes the whole catalog and returns to the configuration list. If other data still
		/// uses the catalog, the user gets an alert and stays on the page.
		/// </summary>
		protected void uxButton_Delete_Click(object sender, EventArgs e)
		{
			try
            {
                ServiceCatalogService.Delete(CurrentServiceCatalog);

				Response.Redirect("../ViewConfigDocuments.aspx?menuid=serviceCatalogs");
			}
			catch (FenvoliaConstraintException)
			{
				ScriptManager.RegisterClientScriptBlock(Page, GetType(), "constraintExceptionJS", "alert('The selected service cannot be deleted because it is being used by another feature in iSupport.');", true);
			}
		}

        /// <summary>
        /// Shows the clicked node read-only and opens the panel.
        /// </summary>
        protected void uxRadTreeView_Configure_NodeClick(object sender, RadTreeNodeEventArgs e)
        {
            ShowNodeDetails(e.Node, true);
        }

        /// <summary>
        /// Runs for each node as the tree binds. It looks up the matching session entry by node
        /// value and appends a style class for required or radio entries, in that order of
        /// precedence.
        /// </summary>
        protected void uxRadTreeView_Configure_NodeDataBound(object sender, RadTreeNodeEventArgs e)
        {
            ServiceCatalogEntry sce = ServiceCatalogEntryService.GetEntryFromHierarchyById(RootEntry, int.Parse(e.Node.Value));
            if (sce.Required)
            {
                e.Node.CssClass += "radTreeNode_Required";
            }
            else if (sce.IsRadioButton)
            {
                e.Node.CssClass += "radTreeNode_Radio";
            }
        }

        /// <summary>
        /// Sets EditId and switches the panel to read-only mode: input controls are hidden and
        /// labels show the values, HTML-encoded where the code encodes them. Header, footer and
        /// position appear only for root entries, that is, those whose Parent is new. When toggle
        /// is false the panel is left as it is; the context-menu Configure case uses that before
        /// calling InitEditPanel.
        /// </summary>
        private void ShowNodeDetails(RadTreeNode node, bool toggle)
        {
            int id = int.Parse(node.Value);
            EditId = id;
            ServiceCatalogEntry serviceCatalogEntry = ServiceCatalogEntryService.GetEntryFromHierarchyById(RootEntry, id);

            //Show the header/footer fields
            uxPlaceHolder_HeaderFooter.Visible = uxPlaceHolder_Position.Visible = serviceCatalogEntry.Parent.IsNew;
            
            //Set and toggle the fields to readonly
            //Text Boxes
            uxTextBox_EditName.Visible = false;
            uxImageButton_NameSpellCheck.Visible = false;
            uxLabel_EditNameView.Visible = true;
            uxLabel_EditNameView.Text = HttpUtility.HtmlEncode(serviceCatalogEntry.Name);

            uxEditor_Header.Html = serviceCatalogEntry.Header;
            uxEditor_Header.Enabled = false;
            imgSpellHeader.Visible = uxA_Header.Visible = false;
            uxLabel_Header.Visible = true;

            uxEditor_Footer.Html = serviceCatalogEntry.Footer;
            uxEditor_Footer.Enabled = false;
            imgSpellFooter.Visible = uxA_Footer.Visible = false;
            uxLabel_Footer.Visible = true;

            uxEditor_Description.Html = serviceCatalogEntry.Description;
            uxEditor_Description.Enabled = false;
            imgSpellDescription.Visible = uxA_Description.Visible = false;
            uxLabel_Description.Visible = true;
            uxDropDownList_EditPosition.Visible = false;
            uxLabel_EditPositionView.Visible = true;
            uxLabel_EditPositionView.Text = serviceCatalogEntry.Position.ToString();

            uxTextBox_EditHeaderTitle.Visible = false;
            uxImageButton_HeaderTitleSpellCheck.Visible = false;
            uxLabel_EditHeaderTitleView.Visible = true;
            // Titles longer than 200 characters are cut to the first 200 plus "...". A
            // 250-character title shows 200 characters and the ellipsis, encoded after the cut.
            uxLabel_EditHeaderTitleView.Text = HttpUtility.HtmlEncode(
                serviceCatalogEntry.HeaderTitle.Length > 200
                    ? string.Format("{0}...", serviceCatalogEntry.HeaderTitle.Substring(0, 200))
                    : serviceCatalogEntry.HeaderTitle);

            uxTextBox_EditFooterTitle.Visible = false;
            uxImageButton_FooterTitleSpellCheck.Visible = false;
            uxLabel_EditFooterTitleView.Visible = true;
            uxLabel_EditFooterTitleView.Text = HttpUtility.HtmlEncode(
                serviceCatalogEntry.FooterTitle.Length > 200
                    ? string.Format("{0}...", serviceCatalogEntry.FooterTitle.Substring(0, 200))
                    : serviceCatalogEntry.FooterTitle);

            //Buttons
            uxLinkButton_AddEntryImage.Visible = false;
            uxLinkButton_RemoveEntryImage.Visible = uxLabel_ImageActionsSeparator.Visible = false;

            LoadEntryImage(serviceCatalogEntry);

            uxLinkButton_AssociatedConfigurationItemSelect.Visible = false;
            uxLinkButton_AssociatedConfigurationItem.Visible = false;
            uxLinkButton_GroupAccess.Visible = false;
            uxLinkButton_Dependencies.Visible = false;

            //Config Items
            uxLabel_EditAssociatedConfigurationItem.Visible = true;
            uxLabel_EditConfigurationItemView.Visible = true;
            uxLabel_EditConfigurationItemView.Text = serviceCatalogEntry.ConfigurationItem.Name;

            //Group Access labels
            uxLabel_EditGroupAccessLabel.Visible = true;
            uxLabel_EditDependenciesLabel.Visible = true;

            //Groups
            uxLabel_EditGroupAccess.Text = string.Empty;
            // Builds a "Name (Types)" line for each group, with <br /> between lines and none
            // after the last. For example, two groups give "A (Xs)<br />B (Ys)", where the "s" is
            // appended to each group type label.
            var groupsString = new StringBuilder();
            int counter = 0;
            foreach (Group secGroup in serviceCatalogEntry.GroupsWithAccess)
            {
                groupsString.AppendFormat("{0} ({1}){2}", HttpUtility.HtmlEncode(secGroup.Name), HttpUtility.HtmlEncode(string.Format("{0}s", secGroup.GroupTypeLabel)), counter != serviceCatalogEntry.GroupsWithAccess.Count - 1 ? "<br />" : string.Empty);
                counter++;
            }
            uxLabel_EditGroupAccess.Text = groupsString.ToString();

            //children
            CurrentEntryChildCount = serviceCatalogEntry.Children.Count(delSCE => !delSCE.IsRadioButton);

            //Dependencies
            uxLabel_Dependencies.Text = string.Empty;
            var dependenciesString = new StringBuilder();
            counter = 0;
            foreach (var dependencyString in serviceCatalogEntry.DependencyStrings)
            {
                dependenciesString.AppendFormat("{0}{1}", dependencyString, counter != serviceCatalogEntry.DependencyStrings.Count - 1 ? "<br />" : string.Empty);
                counter++;
            }
            uxLabel_Dependencies.Text = dependenciesString.ToString();

            //Templates
            uxRadioButtonList_EditTemplate.Visible = false;
            uxDropDownList_ChangeTemplates.Visible = false;
            uxDropDownList_PurchaseTemplates.Visible = false;
            uxLabel_EditTemplateView.Visible = true;
            // The label shows "Change Template" when a change template is set, otherwise "Purchase
            // Template" when a purchase template is set, otherwise nothing. The name line follows
            // the same order.
            uxLabel_EditTemplateView.Text = serviceCatalogEntry.ChangeTemplate.IsNew ? serviceCatalogEntry.PurchaseTemplate.IsNew ? string.Empty : "Purchase Template" : "Change Template";
            uxLabel_EditSelectedTemplateView.Visible = true;
            uxLabel_EditSelectedTemplateView.Text = serviceCatalogEntry.ChangeTemplate.IsNew ? serviceCatalogEntry.PurchaseTemplate.Name : serviceCatalogEntry.ChangeTemplate.Name;

            //Cost
            uxRadNumericTextBox_EditAssociatedCost.Visible = false;
            uxLabel_EditAssociatedCostView.Visible = true;
            // The C format uses the current culture's currency symbol and decimals.
            uxLabel_EditAssociatedCostView.Text = string.Format("{0:C}", serviceCatalogEntry.AssociatedCost);

            //Required
            uxRadioButtonList_EditRequired.Visible = false;
            uxLabel_EditRequiredView.Visible = true;
            uxLabel_EditRequiredView.Text = serviceCatalogEntry.Required ? "Yes" : "No";

            //IsRadioButton
            uxRadioButtonList_EditIsRadioButton.Visible = false;
            uxLabel_EditIsRadioButtonView.Visible = true;
            uxLabel_EditIsRadioButtonView.Text = serviceCatalogEntry.IsRadioButton ? "Yes" : "No";

            // The Required and radio rows are hidden for root entries, whose Parent is new.
            uxPlaceHolder_RequiredRadio.Visible = !serviceCatalogEntry.Parent.IsNew;

            //Is Placeholder
            uxRadioButtonList_EditIsPlaceHolder.Visible = false;
            uxLabel_EditIsPlaceHolderView.Visible = true;
            // An entry counts as a placeholder when it has no change template, no purchase
            // template and no link. It counts as a link entry when it has no templates but does
            // have a link. A template entry is therefore neither.
            uxLabel_EditIsPlaceHolderView.Text = serviceCatalogEntry.ChangeTemplate.IsNew && serviceCatalogEntry.PurchaseTemplate.IsNew && string.IsNullOrEmpty(serviceCatalogEntry.Link) ? "Yes" : "No";
            uxDiv_IsPlaceHolder.Visible = serviceCatalogEntry.ChangeTemplate.IsNew && serviceCatalogEntry.PurchaseTemplate.IsNew && string.IsNullOrEmpty(serviceCatalogEntry.Link);

            //Is Link
            uxRadioButtonList_EditIsLink.Visible = false;
            uxTextBox_EditLink.Visible = false;
            uxLabel_EditIsLinkView.Visible = true;
            uxLabel_EditIsLinkView.Text = serviceCatalogEntry.ChangeTemplate.IsNew && serviceCatalogEntry.PurchaseTemplate.IsNew && !string.IsNullOrEmpty(serviceCatalogEntry.Link) ? "Yes" : "No";
            uxLabel_EditLinkView.Visible = true;
            uxLabel_EditLinkView.Text = HttpUtility.HtmlEncode(serviceCatalogEntry.Link);
            uxDiv_IsLink.Visible = uxDiv_Link.Visible = serviceCatalogEntry.ChangeTemplate.IsNew && serviceCatalogEntry.PurchaseTemplate.IsNew && !string.IsNullOrEmpty(serviceCatalogEntry.Link);

            //Toggle visibility of the appropriate ui's
            uxDiv_TemplateType.Visible = uxDiv_Templates.Visible = uxDiv_AssociatedCost.Visible = uxDiv_ConfigurationItem.Visible = !serviceCatalogEntry.ChangeTemplate.IsNew || !serviceCatalogEntry.PurchaseTemplate.IsNew;

            // The dependencies section also needs at least one child that is not a radio button,
            // the same count stored in CurrentEntryChildCount.
            uxDiv_Dependencies.Visible = (!serviceCatalogEntry.ChangeTemplate.IsNew || !serviceCatalogEntry.PurchaseTemplate.IsNew) && serviceCatalogEntry.Children.Count(delSCE => !delSCE.IsRadioButton) > 0;

            //Dependency dialog
            uxDiv_AddRemoveDependencies.Visible = uxButton_ApplyDependencies.Visible = false;
            uxButton_CancelDependencies.Text = "Close";
            uxGridView_Dependencies.DataBind();
            uxGridView_Dependees.DataBind();

            //Edit and Cancel Buttons
            uxButton_UpdateEntry.Visible = false;
            uxButton_CancelUpdateEntry.Visible = false;

            //Toggle the button and edit boxes visibility
            if(toggle)
            {
                ToggleEditDiv(true);
                ScriptManager.RegisterStartupScript(Page, GetType(), string.Format("toggleEditDiv_{0}", DateTime.Now.Ticks), "toggleEditDiv(true, 'none');", true);
            }
        }

        /// <summary>
        /// Adds a child under the selected tree node. Like the root case, the child gets a made-up
        /// id, a template default and edit mode. The child goes into the parent's
        /// TemporaryChildren, and its Parent is set by the parent's identifier.
        /// </summary>
        protected void uxLinkButton_Add_Click(object sender, EventArgs e)
        {
            RadTreeNode parentNode = uxRadTreeView_Configure.SelectedNode;

            var newNode = new RadTreeNode("New Node", MadeUpId.ToString());
            EditId = MadeUpId;
            MadeUpId -= 1;
            parentNode.Nodes.Add(newNode);

            //Set the text in the template label
            var nodeLabel = (Label) newNode.FindControl("uxLabel_uxRadTreeView_Configure_NodeTemplate");
            nodeLabel.Text = newNode.Text;

            //Set the group access image to invisible.
            var hasGroupsImage = (System.Web.UI.WebControls.Image) newNode.FindControl("uxImage_uxRadTreeView_Configure_NodeTemplate");
            hasGroupsImage.Visible = false;

            hasGroupsImage = (System.Web.UI.WebControls.Image) newNode.FindControl("uxImage_uxRadTreeView_GroupAccess_NodeTemplate");
            hasGroupsImage.Visible = false;

            //Add it to the collection
            ServiceCatalogEntry parentEntry = ServiceCatalogEntryService.GetEntryFromHierarchyById(RootEntry, int.Parse(parentNode.Value));

            //Create a temporary entry
            var tempEntry = new ServiceCatalogEntry();
            tempEntry.Name = "New Node";
            tempEntry.Required = false;
            tempEntry.IsRadioButton = false;
            tempEntry.MadeUpId = EditId;
            tempEntry.ServiceCatalog = new ServiceCatalog(CurrentServiceCatalog.Identifier);
            tempEntry.Parent = new ServiceCatalogEntry(parentEntry.Identifier);

            //Set the child count to 0.
            CurrentEntryChildCount = 0;

            //Set whether the new child is a radioButton.
            ServiceCatalogEntryCollection siblings = RootEntry.IsNew ? parentEntry.TemporaryChildren : parentEntry.Children;
            foreach (ServiceCatalogEntry entry in siblings)
            {
                if (entry.IsRadioButton)
                {
                    tempEntry.IsRadioButton = true;
                    break;
                }
            }

            if (SysConfig.Global.UseChangeManagement && uxDropDownList_ChangeTemplates.Items.Count > 0)
                tempEntry.ChangeTemplate = new ChangeTemplate(int.Parse(uxDropDownList_ChangeTemplates.SelectedValue));
            else if (SysConfig.Global.UsePurchasing && uxDropDownList_PurchaseTemplates.Items.Count > 0)
                tempEntry.PurchaseTemplate = new PurchaseTemplate(int.Parse(uxDropDownList_PurchaseTemplates.SelectedValue));
            
            parentEntry.TemporaryChildren.Add(tempEntry);

            //Set the ID and name of the editing controls.
            InitEditPanel(newNode, tempEntry);
            LoadEntryImage(tempEntry);

            parentNode.Expanded = true;
            ToggleEditDiv(true);

            uxButton_ClearSelectedConfigurationItem.Visible = true;
            uxButton_CancelConfigurationItemSelection.Visible = true;

            //Clear any dependency info
            ScriptManager.RegisterStartupScript(Page, GetType(), string.Format("toggleEditDiv_{0}", DateTime.Now.Ticks), "toggleEditDiv(false, 'none');", true);
        }

        /// <summary>
        /// Opens the selected node for editing. EditId is taken from the entry's ActiveId, which is
        /// the value Update and Cancel later use to find the node again.
        /// </summary>
        protected void uxLinkButton_Edit_Click(object sender, EventArgs e)
        {
            RadTreeNode node = uxRadTreeView_Configure.SelectedNode;
            ServiceCatalogEntry entry = ServiceCatalogEntryService.GetEntryFromHierarchyById(RootEntry, int.Parse(node.Value));
            InitEditPanel(node, entry);

            EditId = entry.ActiveId;
            uxButton_ClearSelectedConfigurationItem.Visible = true;
            uxButton_CancelConfigurationItemSelection.Visible = true;
            ToggleEditDiv(true);
            ScriptManager.RegisterStartupScript(Page, GetType(), string.Format("toggleEditDiv_{0}", DateTime.Now.Ticks), "toggleEditDiv(false, 'none');", true);
        }

        /// <summary>
        /// Removes the selected node. For a root node it also removes the dropdown item, rebinds
        /// the tree and drops the last entry position option, since there is now one root fewer.
        /// The id is appended to the delete list before Save(false, null) runs, because Save reads
        /// DeleteIds from the hidden field.
        /// </summary>
        protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
        {
            RadTreeNode node = uxRadTreeView_Configure.SelectedNode;

            if (node.ParentNode != null)
                node.ParentNode.Nodes.Remove(node);
            else
            {
                ListItem item = uxDropDownList_RootServiceCatalogEntries.Items.FindByValue(node.Value);
                if (item != null)
                    uxDropDownList_RootServiceCatalogEntries.Items.Remove(item);

                uxRadTreeView_Configure.Nodes.Remove(node);

                uxDropDownList_RootServiceCatalogEntries_SelectedIndexChanged(uxDropDownList_ChangeTemplates, new EventArgs());

                uxLinkButton_ExpandAll.Visible = uxLinkButton_CollapseAll.Visible = uxDropDownList_RootServiceCatalogEntries.SelectedValue != string.Empty;

                uxDropDownList_EditPosition.ClearSelection();
                uxDropDownList_EditPosition.Items.RemoveAt(uxDropDownList_EditPosition.Items.Count - 1);
            }

            // Appends the id and a colon. For example, "12:" becomes "12:7:" after node 7 is
            // deleted.
            uxHiddenField_DeleteIds.Value = string.Format("{0}{1}:", uxHiddenField_DeleteIds.Value, node.Value);

            ToggleEditDiv(false);
            ScriptManager.RegisterStartupScript(Page, GetType(), string.Format("toggleEditDiv_{0}", DateTime.Now.Ticks), "toggleEditDiv(true, '');", true);

            uxLabel_Separator1.Visible = uxLabel_Separator2.Visible = uxDropDownList_RootServiceCatalogEntries.Items.Count > 0;

            Save(false, null);
        }

        /// <summary>
        /// Handles the tree's context menu. The action runs first, then the panel visibility and
        /// the client toggleEditDiv call are decided from show and changeMenu. Delete ends with an
        /// immediate Save, as the delete link does.
        /// </summary>
        protected void uxRadTreeView_Configure_ContextMenuItemClick(object sender, RadTreeViewContextMenuEventArgs e)
        {
            #region Variable Declarations

            //Get the action requested - Add(0), Configure(1), Delete(2)
            RadTreeNode node = e.Node;
            bool show = false;
            // Every case sets this to false, so it stays true only when the menu value matches
            // none of the cases.
            bool changeMenu = true;

            #endregion //Variable Declarations

            // int.Parse throws if the menu item's value is not numeric.
            switch (int.Parse(e.MenuItem.Value))
            {
                case 0: //Add
                    #region Case Add

                    var newNode = new RadTreeNode("New Node", MadeUpId.ToString());
                    EditId = MadeUpId;
                    MadeUpId -= 1;
                    // The same add steps as uxLinkButton_Add_Click, but applied under the node
                    // that was right-clicked instead of the selected node.
                    node.Nodes.Add(newNode);

                    //Set the text in the template label
                    var nodeLabel = (Label) newNode.FindControl("uxLabel_uxRadTreeView_Configure_NodeTemplate");
                    nodeLabel.Text = newNode.Text;

                    //Set the group access image to invisible.
                    var hasGroupsImage = (System.Web.UI.WebControls.Image) newNode.FindControl("uxImage_uxRadTreeView_Configure_NodeTemplate");
                    hasGroupsImage.Visible = false;

                    hasGroupsImage = (System.Web.UI.WebControls.Image) newNode.FindControl("uxImage_uxRadTreeView_GroupAccess_NodeTemplate");
                    hasGroupsImage.Visible = false;

                    //Set the child count to 0.
                    CurrentEntryChildCount = 0;

                    //Add it to the collection
                    ServiceCatalogEntry parentEntry = ServiceCatalogEntryService.GetEntryFromHierarchyById(RootEntry, int.Parse(e.Node.Value));

                    //Create a temporary entry
                    var tempEntry = new ServiceCatalogEntry();
                    tempEntry.Name = "New Node";
                    tempEntry.Required = false;
                    tempEntry.IsRadioButton = false;
                    tempEntry.MadeUpId = EditId;
                    tempEntry.ServiceCatalog = new ServiceCatalog(CurrentServiceCatalog.Identifier);
                    tempEntry.Parent = new ServiceCatalogEntry(parentEntry.Identifier);

                    //Set whether the new child is a radioButton.
                    foreach (ServiceCatalogEntry entry in RootEntry.IsNew ? parentEntry.TemporaryChildren : parentEntry.Children)
                    {
                        if (entry.IsRadioButton)
                        {
                            tempEntry.IsRadioButton = true;
                            break;
                        }
                    }

                    if (SysConfig.Global.UseChangeManagement && uxDropDownList_ChangeTemplates.Items.Count > 0)
                        tempEntry.ChangeTemplate = new ChangeTemplate(int.Parse(uxDropDownList_ChangeTemplates.SelectedValue));
                    else if (SysConfig.Global.UsePurchasing && uxDropDownList_PurchaseTemplates.Items.Count > 0)
                        tempEntry.PurchaseTemplate = new PurchaseTemplate(int.Parse(uxDropDownList_PurchaseTemplates.SelectedValue));
                    
                    parentEntry.TemporaryChildren.Add(tempEntry);

                    //Set the ID and name of the editing controls.
                    InitEditPanel(newNode, tempEntry);
                    LoadEntryImage(tempEntry);

                    node.Expanded = true;
                    show = true;

                    uxButton_ClearSelectedConfigurationItem.Visible = true;
                    uxButton_CancelConfigurationItemSelection.Visible = true;

                    //Don't need to toggle the buttons b/c it's already toggled by the init/newNode.

                    changeMenu = false;

                    break;

                    #endregion //Case Add

                case 1: //Configure
                    #region Case Configure

                    show = true;

                    // ShowNodeDetails runs first with toggle false. It fills the read-only text,
                    // such as the group and dependency labels, which InitEditPanel then leaves in
                    // place while switching the inputs to edit mode.
                    ServiceCatalogEntry targetEntry = ServiceCatalogEntryService.GetEntryFromHierarchyById(RootEntry, int.Parse(e.Node.Value));

                    //Show the properties of the node
                    ShowNodeDetails(e.Node, false);

                    //Show the form to edit the selected node.
                    InitEditPanel(e.Node, targetEntry);
                    EditId = targetEntry.ActiveId;

                    uxButton_ClearSelectedConfigurationItem.Visible = true;
                    uxButton_CancelConfigurationItemSelection.Visible = true;

                    //Don't need to toggle the buttons b/c it's already toggled by ShowNodeDetails.

                    changeMenu = false;

                    break;

                    #endregion //Case Configure

                case 2: //Delete
                    #region Case Delete

                    // Mirrors uxLinkButton_Delete_Click. Here show stays false, so the block below
                    // hides the panel.
                    if (e.Node.ParentNode != null)
                        e.Node.ParentNode.Nodes.Remove(e.Node);
                    else
                    {
                        ListItem item = uxDropDownList_RootServiceCatalogEntries.Items.FindByValue(e.Node.Value);
                        if (item != null)
                            uxDropDownList_RootServiceCatalogEntries.Items.Remove(item);

                        uxRadTreeView_Configure.Nodes.Remove(e.Node);
                        uxDropDownList_RootServiceCatalogEntries_SelectedIndexChanged(uxDropDownList_RootServiceCatalogEntries, new EventArgs());
                        uxDropDownList_EditPosition.ClearSelection();
                        uxDropDownList_EditPosition.Items.RemoveAt(uxDropDownList_EditPosition.Items.Count - 1);

                        uxLinkButton_ExpandAll.Visible = uxLinkButton_CollapseAll.Visible = uxDropDownList_RootServiceCatalogEntries.SelectedValue != string.Empty;
                    }

                    uxHiddenField_DeleteIds.Value = string.Format("{0}{1}:", uxHiddenField_DeleteIds.Value, e.Node.Value);

                    uxLabel_Separator1.Visible = uxLabel_Separator2.Visible = uxDropDownList_RootServiceCatalogEntries.Items.Count > 0;

                    changeMenu = false;

                    Save(false, null);

                    break;

                    #endregion //Case Delete
            }

            #region Edit Div Visibility

            if (show)
            {
                ToggleEditDiv(true);
                // changeMenu is lower-cased to form a JavaScript boolean literal; for example
                // false becomes "false".
                ScriptManager.RegisterStartupScript(Page, GetType(), string.Format("toggleEditDiv_{0}", DateTime.Now.Ticks), string.Format("toggleEditDiv({0}, 'none');", changeMenu.ToString().ToLower()), true);
            }
            else
            {
                ToggleEditDiv(false);
                ScriptManager.RegisterStartupScript(Page, GetType(), string.Format("toggleEditDiv_{0}", DateTime.Now.Ticks), string.Format("toggleEditDiv({0}, '');", changeMenu.ToString().ToLower()), true);
            }

            #endregion //Edit Div Visibility

            uxPlaceHolder_NodeActions.Visible = uxRadTreeView_Configure.SelectedNode != null;
        }

        /// <summary>
        /// Selects the node and switches the panel to edit mode with the entry's values. Header,
        /// footer and position appear only for root entries. Required and radio are forced to No
        /// for roots. The final script brings the client-side template fields into line with the
        /// selected template option.
        /// </summary>
        private void InitEditPanel(RadTreeNode node, ServiceCatalogEntry entry)
        {
            uxRadTreeView_Configure.ClearSelectedNodes();
            node.Selected = true;

            //Text Boxes
            uxTextBox_EditName.Visible = true;
            uxImageButton_NameSpellCheck.Visible = true;
            uxTextBox_EditName.Text = entry.Name;
            uxLabel_EditNameView.Visible = false;

            uxEditor_Header.Enabled = true;
            uxEditor_Header.Html = entry.Header;
            imgSpellHeader.Visible = uxA_Header.Visible = true;
            uxLabel_Header.Visible = false;

            uxEditor_Footer.Enabled = true;
            uxEditor_Footer.Html = entry.Footer;
            imgSpellFooter.Visible = uxA_Footer.Visible = true;
            uxLabel_Footer.Visible = false;

            uxEditor_Description.Enabled = true;
            uxEditor_Description.Html = entry.Description;
            imgSpellDescription.Visible = uxA_Description.Visible = true;
            uxLabel_Description.Visible = false;

            // The same root test as in ShowNodeDetails: only entries with a new Parent can edit
            // header, footer and position.
            uxPlaceHolder_HeaderFooter.Visible = uxPlaceHolder_Position.Visible = entry.Parent.IsNew;

            uxDropDownList_EditPosition.Visible = true;
            // Position is selected only when the value exists in the list. Otherwise the previous
            // selection stays.
            ListItem listItem = uxDropDownList_EditPosition.Items.FindByValue(entry.Position.ToString());
            if (listItem != null)
            {
                uxDropDownList_EditPosition.ClearSelection();
                listItem.Selected = true;
            }

            uxLabel_EditPositionView.Visible = false;


            uxTextBox_EditHeaderTitle.Visible = true;
            uxImageButton_HeaderTitleSpellCheck.Visible = true;
            uxTextBox_EditHeaderTitle.Text = entry.HeaderTitle;
            uxLabel_EditHeaderTitleView.Visible = false;

            uxTextBox_EditFooterTitle.Visible = true;
            uxImageButton_FooterTitleSpellCheck.Visible = true;
            uxTextBox_EditFooterTitle.Text = entry.FooterTitle;
            uxLabel_EditFooterTitleView.Visible = false;

            //Buttons
            uxLinkButton_AddEntryImage.Visible = true;
            // The remove-image link and its separator appear only when image data was loaded for
            // the entry.
            uxLinkButton_RemoveEntryImage.Visible = uxLabel_ImageActionsSeparator.Visible = !(entry.ServiceCatalogEntryImage.ImageData == null);

            uxLinkButton_AssociatedConfigurationItemSelect.Visible = true;

            //Config Items
            uxLabel_EditAssociatedConfigurationItem.Visible = false;
            uxLabel_EditConfigurationItemView.Visible = false;
            uxLinkButton_AssociatedConfigurationItem.Visible = true;
            uxLinkButton_AssociatedConfigurationItem.Text = entry.ConfigurationItem.Name;
            // Opens the configuration item page in a new window. The trailing return false stops
            // the link from posting back.
            uxLinkButton_AssociatedConfigurationItem.OnClientClick = string.Format("window.open('../../../../ConfigurationItem/Default.aspx?ID={0}'); return false;", entry.ConfigurationItem.Identifier);

            //Group Access
            uxLinkButton_GroupAccess.Visible = true;

            //Dependencies
            uxLinkButton_Dependencies.Visible = true;

            // The hidden field carries the configuration item id across postbacks.
            // uxButton_UpdateEntry_Click reads it when CMDB is on.
            uxHiddenField_ConfigurationItemIdentifier.Value = entry.ConfigurationItem.Identifier.ToString();

            //Group Access labels
            uxLabel_EditGroupAccessLabel.Visible = false;
            uxLabel_EditDependenciesLabel.Visible = false;

            //Templates
            uxRadioButtonList_EditTemplate.Visible = true;
            uxRadioButtonList_EditTemplate.ClearSelection();
            if (SysConfig.Global.UseChangeManagement || SysConfig.Global.UsePurchasing)
                uxRadioButtonList_EditTemplate.SelectedIndex = entry.PurchaseTemplate.IsNew ? 0 : 1;

            uxDropDownList_ChangeTemplates.Visible = true;
            if (!entry.ChangeTemplate.IsNew)
            {
                listItem = uxDropDownList_ChangeTemplates.Items.FindByValue(entry.ChangeTemplate.Identifier.ToString());
                if (listItem != null)
                {
                    uxDropDownList_ChangeTemplates.ClearSelection();
                    listItem.Selected = true;
                }
            }

            uxDropDownList_PurchaseTemplates.Visible = true;
            if (!entry.PurchaseTemplate.IsNew)
            {
                listItem = uxDropDownList_PurchaseTemplates.Items.FindByValue(entry.PurchaseTemplate.Identifier.ToString());
                if (listItem != null)
                {
                    uxDropDownList_PurchaseTemplates.ClearSelection();
                    listItem.Selected = true;
                }
            }
            
            uxLabel_EditTemplateView.Visible = false;
            uxLabel_EditSelectedTemplateView.Visible = false;

            //Cost
            uxRadNumericTextBox_EditAssociatedCost.Visible = true;
            uxRadNumericTextBox_EditAssociatedCost.Value = (double)entry.AssociatedCost;

            uxLabel_EditAssociatedCostView.Visible = false;

            //Required
            uxRadioButtonList_EditRequired.Visible = true;
            // In these yes/no lists index 0 means Yes and index 1 means No. The same convention is
            // read back in uxButton_UpdateEntry_Click.
            uxRadioButtonList_EditRequired.SelectedIndex = entry.Required ? 0 : 1;
            uxLabel_EditRequiredView.Visible = false;

            //IsRadioButton
            uxRadioButtonList_EditIsRadioButton.Visible = true;
            uxRadioButtonList_EditIsRadioButton.SelectedIndex = entry.IsRadioButton ? 0 : 1;
            uxLabel_EditIsRadioButtonView.Visible = false;

            uxPlaceHolder_RequiredRadio.Visible = !entry.Parent.IsNew;
            // Roots cannot see these options, so they are set to No. Save also clears both flags
            // on every root.
            if (!uxPlaceHolder_RequiredRadio.Visible)
            {
                uxRadioButtonList_EditRequired.SelectedIndex = 1;
                uxRadioButtonList_EditIsRadioButton.SelectedIndex = 1;
            }

            //Is Placeholder
            uxRadioButtonList_EditIsPlaceHolder.Visible = true;
            uxRadioButtonList_EditIsPlaceHolder.SelectedIndex = entry.ChangeTemplate.IsNew && entry.PurchaseTemplate.IsNew && string.IsNullOrEmpty(entry.Link) ? 0 : 1;

            uxLabel_EditIsPlaceHolderView.Visible = false;

            //Is Link
            uxRadioButtonList_EditIsLink.Visible = true;
            uxRadioButtonList_EditIsLink.SelectedIndex = entry.ChangeTemplate.IsNew && entry.PurchaseTemplate.IsNew && !string.IsNullOrEmpty(entry.Link) ? 0 : 1;
            uxTextBox_EditLink.Visible = true;
            uxTextBox_EditLink.Text = entry.Link;
            uxLabel_EditIsLinkView.Visible = false;
            uxLabel_EditLinkView.Visible = false;
            uxDiv_IsPlaceHolder.Visible = uxDiv_IsLink.Visible = uxDiv_Link.Visible = uxDiv_Dependencies.Visible = true;

            //Toggle visibility of the appropriate ui's
            uxDiv_TemplateType.Visible = uxDiv_Templates.Visible = uxDiv_AssociatedCost.Visible = uxDiv_ConfigurationItem.Visible = SysConfig.Global.UseChangeManagement || SysConfig.Global.UsePurchasing;

            //Clear the groups label if there are no groups.
            if (entry.GroupsWithAccess.Count == 0)
                uxLabel_EditGroupAccess.Text = string.Empty;

            //Dependency dialog
            uxDiv_AddRemoveDependencies.Visible = uxButton_ApplyDependencies.Visible = true;
            uxButton_CancelDependencies.Text = "Cancel";

            //Edit and Cancel Buttons
            uxButton_UpdateEntry.Visible = true;
            uxButton_CancelUpdateEntry.Visible = true;

            // This uses a fixed key, so only one such script is registered per request.
            ScriptManager.RegisterStartupScript(Page, GetType(), "uxRadioButtonList_EditTemplate_Changed", "uxRadioButtonList_EditTemplate_Changed();", true);
        }

        /// <summary>
        /// Copies the form into the session entry found through EditId. It then restyles the node,
        /// spreads any radio-button change to its siblings, resets and hides the panel, and saves
        /// with this node as the clicked node. The session entry is changed before Save, so the
        /// values reach the database only through Save.
        /// </summary>
        protected void uxButton_UpdateEntry_Click(object sender, EventArgs e)
        {
            RadTreeNode editNode = uxRadTreeView_Configure.FindNodeByValue(EditId.ToString());

            //Update the data.
            ServiceCatalogEntry changedEntry = CurrentEditEntry;

            //If the name changed on a NEW entry change it's corresponding ListItem.
            if (changedEntry.Name == "New Node")
            {
                ListItem listItem = uxDropDownList_RootServiceCatalogEntries.Items.FindByValue(EditId.ToString());
                if (listItem != null)
                    listItem.Text = uxTextBox_EditName.Text;
            }

            // Choosing placeholder or link makes the entry a non-template entry. That clears its
            // configuration item, templates and cost below.
            bool isNotTemplate = uxRadioButtonList_EditIsPlaceHolder.SelectedIndex == 0 || uxRadioButtonList_EditIsLink.SelectedIndex == 0;

            changedEntry.Name = uxTextBox_EditName.Text;
            changedEntry.Description = uxEditor_Description.Html;
            if (uxPlaceHolder_Position.Visible)
                changedEntry.Position = int.Parse(uxDropDownList_EditPosition.SelectedValue);

            changedEntry.HeaderTitle = uxTextBox_EditHeaderTitle.Text;
            changedEntry.Header = uxEditor_Header.Html;
            changedEntry.FooterTitle = uxTextBox_EditFooterTitle.Text;
            changedEntry.Footer = uxEditor_Footer.Html;

            // The configuration item id is parsed only when CMDB is on and the entry uses a
            // template. Otherwise ConfigurationItem(0) is assigned.
            changedEntry.ConfigurationItem = new ConfigurationItem(SysConfig.Global.UseCMDB && !isNotTemplate ? int.Parse(uxHiddenField_ConfigurationItemIdentifier.Value) : 0);
            changedEntry.LoadSpan.ConfigurationItem.Load = true;

            // -1 means no template option is selected. That case falls to the final else, which
            // clears both templates.
            int templateType = -1;
            if (uxRadioButtonList_EditTemplate.SelectedItem != null)
                templateType = int.Parse(uxRadioButtonList_EditTemplate.SelectedValue);

            // At most one template reference is set. The other is replaced with a new, empty one.
            if (!isNotTemplate && templateType == 0)
            {
                changedEntry.ChangeTemplate = new ChangeTemplate(int.Parse(uxDropDownList_ChangeTemplates.SelectedValue));
                changedEntry.LoadSpan.ChangeTemplate.Load = true;
                changedEntry.PurchaseTemplate = new PurchaseTemplate();
            }
            else if (!isNotTemplate && templateType == 1)
            {
                changedEntry.PurchaseTemplate = new PurchaseTemplate(int.Parse(uxDropDownList_PurchaseTemplates.SelectedValue));
                changedEntry.LoadSpan.PurchaseTemplate.Load = true;
                changedEntry.ChangeTemplate = new ChangeTemplate();
            }
            else
            {
                changedEntry.ChangeTemplate = new ChangeTemplate();
                changedEntry.PurchaseTemplate = new PurchaseTemplate();
            }
            
            if (uxRadioButtonList_EditIsLink.SelectedIndex == 0)
                changedEntry.Link = uxTextBox_EditLink.Text;
            else
                changedEntry.Link = string.Empty;

            // NumberStyles.Currency accepts currency symbols and group separators in the current
            // culture. An empty box or a non-template entry gives 0.
            changedEntry.AssociatedCost = string.IsNullOrEmpty(uxRadNumericTextBox_EditAssociatedCost.Text) || isNotTemplate ? 0 : decimal.Parse(uxRadNumericTextBox_EditAssociatedCost.Text, NumberStyles.Currency);

            changedEntry.Required = uxRadioButtonList_EditRequired.SelectedIndex == 0;

            bool oldRadioButtonSetting = changedEntry.IsRadioButton;
            changedEntry.IsRadioButton = uxRadioButtonList_EditIsRadioButton.SelectedIndex == 0;

            // Entries without any template lose their dependencies.
            if (changedEntry.ChangeTemplate.IsNew && changedEntry.PurchaseTemplate.IsNew)
                changedEntry.Dependencies = new ServiceCatalogEntryCollection();

            //Clear all dependents if the entry becomes a radio button.
            if(changedEntry.IsRadioButton)
                changedEntry.Dependents = new ServiceCatalogEntryCollection();


            #region Update the corresponding tree node

            if (changedEntry.Required)
                editNode.CssClass = "radTreeNode_Required";
            else if (changedEntry.IsRadioButton)
                editNode.CssClass = "radTreeNode_Radio";
            else
                editNode.CssClass = string.Empty;

            #endregion //Update the corresponding tree node

            #region Update Radio Button Changes

            // Turning radio off clears it on every sibling, including this entry. Turning it on
            // makes every sibling a radio button that is not required, has no link and has no
            // dependents. For example, setting one of 3 children to radio marks all 3. Root nodes
            // have no parent node and are skipped.
            if (oldRadioButtonSetting && !changedEntry.IsRadioButton && (editNode.ParentNode != null))
            {
                RadTreeNodeCollection siblingNodes = editNode.ParentNode.Nodes;

                foreach (RadTreeNode siblingNode in siblingNodes)
                {
                    ServiceCatalogEntry siblingEntry = ServiceCatalogEntryService.GetEntryFromHierarchyById(RootEntry, int.Parse(siblingNode.Value));
                    siblingEntry.IsRadioButton = false;
                    siblingNode.CssClass = string.Empty;
                }
            }
            else if (!oldRadioButtonSetting && changedEntry.IsRadioButton && (editNode.ParentNode != null))
            {
                RadTreeNodeCollection siblingNodes = editNode.ParentNode.Nodes;

                foreach (RadTreeNode siblingNode in siblingNodes)
                {
                    ServiceCatalogEntry siblingEntry = ServiceCatalogEntryService.GetEntryFromHierarchyById(RootEntry, int.Parse(siblingNode.Value));
                    siblingEntry.IsRadioButton = true;
                    siblingEntry.Required = false;
                    siblingEntry.Link = string.Empty;
                    siblingEntry.Dependents = new ServiceCatalogEntryCollection();
                    siblingNode.CssClass = "radTreeNode_Radio";
                }
            }

            #endregion //Update Radio Button Changes

            //Toggle the button and edit boxes visibility
            ClearEditPanel();
            ToggleEditDiv();

            //Save the document
            Save(false, editNode);
        }

        /// <summary>
        /// Runs the node click again for the edited node, which shows the session values read-only.
        /// Values typed into the form were never copied to the entry, so they are dropped.
        /// </summary>
        protected void uxButton_CancelUpdateEntry_Click(object sender, EventArgs e)
        {
            RadTreeNode editNode = uxRadTreeView_Configure.FindNodeByValue(EditId.ToString());
            //Call this which will reload the panel with the original save values.
            uxRadTreeView_Configure_NodeClick(null, new RadTreeNodeEventArgs(editNode));
        }

        /// <summary>
        /// Resets the inputs to their defaults: "Header" and "Footer" titles, every yes/no list at
        /// index 1 (No), the template option at 0 when either template feature is on, and
        /// configuration item "0".
        /// </summary>
        private void ClearEditPanel()
        {
            uxTextBox_EditName.Text = string.Empty;
            uxEditor_Description.Html = string.Empty;

            uxTextBox_EditHeaderTitle.Text = "Header";
            uxEditor_Header.Html = string.Empty;

            uxTextBox_EditFooterTitle.Text = "Footer";
            uxEditor_Footer.Html = string.Empty;

            uxDropDownList_ChangeTemplates.ClearSelection();
            uxDropDownList_PurchaseTemplates.ClearSelection();

            uxRadioButtonList_EditRequired.ClearSelection();
            uxRadioButtonList_EditRequired.SelectedIndex = 1;

            uxRadioButtonList_EditIsRadioButton.ClearSelection();
            uxRadioButtonList_EditIsRadioButton.SelectedIndex = 1;

            uxRadioButtonList_EditIsPlaceHolder.ClearSelection();
            uxRadioButtonList_EditIsPlaceHolder.SelectedIndex = 1;

            uxRadioButtonList_EditIsLink.ClearSelection();
            uxRadioButtonList_EditIsLink.SelectedIndex = 1;
            uxTextBox_EditLink.Text = string.Empty;

            uxRadioButtonList_EditTemplate.ClearSelection();
            if (SysConfig.Global.UseChangeManagement || SysConfig.Global.UsePurchasing)
                uxRadioButtonList_EditTemplate.SelectedIndex = 0;

            uxHiddenField_ConfigurationItemIdentifier.Value = "0";
            ScriptManager.RegisterStartupScript(Page, GetType(), "uxRadioButtonList_EditTemplate_Changed", "uxRadioButtonList_EditTemplate_Changed();", true);
        }

        #endregion //Edit Div

        #region Group Access

        protected void uxLinkButton_CatalogGroupAccess_Click(object sender, EventArgs e)
        {
            // Opens the group dialog on the catalog's own group list.
            uxGroupAccessDialog.ShowSaveDialog(CurrentServiceCatalog.GroupsWithAccess, true, true);
        }

        /// <summary>
        /// Opens the group dialog on the edited entry's groups. Whether the name box is visible
        /// tells the dialog if the panel is in edit mode.
        /// </summary>
        protected void uxLinkButton_GroupAccess_Click(object sender, EventArgs e)
        {
            uxGroupAccessDialog.ShowSaveDialog(CurrentEditEntry.GroupsWithAccess, uxTextBox_EditName.Visible, false);
        }

        /// <summary>
        /// Assigns the chosen groups either to the catalog or to the current entry. For an entry,
        /// the group label is rebuilt in the same format as ShowNodeDetails. When the panel is
        /// read-only, with the name box hidden, setTextBold(true) is also registered.
        /// </summary>
        protected void uxGroupAccessDialog_AddRemoveCompleted(object sender, GroupAccessDialog.GroupAccessDialogEventArgs e)
        {
            if (e.ForCatalog)
                CurrentServiceCatalog.GroupsWithAccess = e.RestrictedGroups;
            else
            {
                CurrentEditEntry.GroupsWithAccess = e.RestrictedGroups;

                uxLabel_EditGroupAccess.Text = string.Empty;
                var groupsString = new StringBuilder();
                int counter = 0;
                foreach (Group secGroup in CurrentEditEntry.GroupsWithAccess)
                {
                    groupsString.AppendFormat("{0} ({1}){2}", HttpUtility.HtmlEncode(secGroup.Name), HttpUtility.HtmlEncode(string.Format("{0}s", secGroup.GroupTypeLabel)), counter != CurrentEditEntry.GroupsWithAccess.Count - 1 ? "<br />" : string.Empty);
                    counter++;
                }
                uxLabel_EditGroupAccess.Text = groupsString.ToString();
            }

            if(!uxTextBox_EditName.Visible)
                ScriptManager.RegisterStartupScript(Page, GetType(), "setTextBoldJS", "setTextBold(true);", true);
        }

        #endregion //Group Access

        #region Image

        /// <summary>
        /// Deletes the stored image and thumbnail at once, not at Save. The entry then refers to
        /// new empty images, and the default avatar is shown.
        /// </summary>
        protected void uxLinkButton_RemoveEntryImage_Click(object sender, EventArgs e)
        {
            ServiceCatalogEntryImage oldImage = new ServiceCatalogEntryImage(CurrentEditEntry.ServiceCatalogEntryImage.Identifier);
            ServiceCatalogEntryImage oldThumbnail = new ServiceCatalogEntryImage(CurrentEditEntry.ServiceCatalogEntryThumbnail.Identifier);

            if (!oldImage.IsNew)
                ServiceCatalogEntryImageService.Delete(oldImage);

            if (!oldThumbnail.IsNew)
                ServiceCatalogEntryImageService.Delete(oldThumbnail);

            CurrentEditEntry.ServiceCatalogEntryImage = new ServiceCatalogEntryImage();
            CurrentEditEntry.ServiceCatalogEntryThumbnail = new ServiceCatalogEntryImage();

            uxImage_EntryImage.ImageUrl = "../../../../ApprovalGraph/Images/noAvatar.png";

            uxLinkButton_RemoveEntryImage.Visible = uxLabel_ImageActionsSeparator.Visible = false;
        }

        /// <summary>
        /// Loads the appropriate image or default image into the image.
        /// </summary>
        /// <param name="serviceCatalogEntry"></param>
        private void LoadEntryImage(ServiceCatalogEntry serviceCatalogEntry)
        {
            // The handler URL is used only when the entry has a positive ActiveId and loaded image
            // data. Entries with a zero or negative ActiveId always show the default avatar.
            uxImage_EntryImage.ImageUrl = serviceCatalogEntry.ActiveId > 0 && serviceCatalogEntry.ServiceCatalogEntryImage.ImageData != null ? string.Format("../../../../Handlers/ServiceCatalogEntryHandler.ashx?ID={0}", serviceCatalogEntry.ServiceCatalogEntryImage.Identifier) : "../../../../ApprovalGraph/Images/noAvatar.png";
            // This reads CurrentEditEntry rather than the parameter, so EditId must already point
            // at the entry. Every caller sets EditId first.
            uxLinkButton_RemoveEntryImage.Visible = uxLabel_ImageActionsSeparator.Visible = !CurrentEditEntry.ServiceCatalogEntryImage.IsNew && uxLinkButton_AddEntryImage.Visible;
        }

        /// <summary>
        /// Supplies the abort delegate that Image.GetThumbnailImage requires. It always returns
        /// true.
        /// </summary>
        public bool ThumbnailCallback()
        {
            return true;
        }

        /// <summary>
        /// Reads an uploaded file fully into a byte array. It returns null when there is no upload,
        /// the upload is empty, or reading throws.
        /// </summary>
        private byte[] GetImageStream(UploadedFile uploadFile)
        {
            byte[] imageData = null;

            if (uploadFile != null && uploadFile.ContentLength > 0)
            {
                //Get the proper file name
                string fileName = Path.GetFileName(uploadFile.FileName);

                try
                {
                    //Read the file into the memory stream
                    Stream strmFile = uploadFile.InputStream;
                    // Casting the stream length to int limits this to files smaller than 2 GB.
                    int intFileSize = (int)strmFile.Length;

                    imageData = new byte[intFileSize];

                    //Read the stream into the binary
                    strmFile.Read(imageData, 0, intFileSize);

                    //Close the stream
                    strmFile.Close();

                }
                catch (Exception)
                {
                    return imageData;
                }
            }

            return imageData;
        }

        #endregion //Image

        #region Configuration Item

        protected void uxLinkButton_ExpandAll_Click(object sender, EventArgs e)
        {
            // Expands every node of the tree currently shown.
            uxRadTreeView_Configure.ExpandAllNodes();
        }

        protected void uxLinkButton_CollapseAll_Click(object sender, EventArgs e)
        {
            uxRadTreeView_Configure.CollapseAllNodes();
        }

        /// <summary>
        /// Stores the chosen configuration item id in the hidden field for the next update. It also
        /// refreshes the link's text and its open-in-new-window script, then closes the selection
        /// dialog on the client.
        /// </summary>
        protected void uxConfigurationItemSelect_ItemSelected(object sender, ConfigurationItemSelect.ConfigurationItemSelectEventArgs e)
        {
            uxHiddenField_ConfigurationItemIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
            uxLinkButton_AssociatedConfigurationItem.Text = e.SelectedConfigurationItemName;
            uxLinkButton_AssociatedConfigurationItem.OnClientClick = string.Format("window.open('../../../../ConfigurationItem/Default.aspx?ID={0}'); return false;", e.SelectedConfigurationItemIdentifier);
            uxButton_CancelConfigurationItemSelection.Visible = true;
            ScriptManager.RegisterClientScriptBlock(Page, GetType(), "hideSelectionModal", string.Format("FenvoliaDialog.close('{0}');", uxFenvoliaDialog_SelectAssociatedConfigurationItem.ClientID), true);
        }

        /// <summary>
        /// "0" means no configuration item. uxButton_UpdateEntry_Click turns it into
        /// ConfigurationItem(0).
        /// </summary>
        protected void uxButton_ClearSelectedConfigurationItem_Click(object sender, EventArgs e)
        {
            uxHiddenField_ConfigurationItemIdentifier.Value = "0";
            uxLinkButton_AssociatedConfigurationItem.Text = "";
        }

        #endregion //Configuration Item

        #region Image Dialog

        /// <summary>
        /// The upload is checked by decoding it with System.Drawing. If decoding fails, the user
        /// gets an alert and the old images are left untouched. On success the old image and
        /// thumbnail are deleted, and an 80-pixel image and an 18-pixel thumbnail are generated and
        /// stored at once. The entry holds only references to them until Save.
        /// </summary>
        protected void uxButton_SaveImage_Click(object sender, EventArgs e)
        {
            if (uxFileUpload_Image.PostedFile != null && uxFileUpload_Image.PostedFile.ContentLength > 0)
            {
                System.Drawing.Image uploadedImage;

                try
                {
                    uploadedImage = System.Drawing.Image.FromStream(uxFileUpload_Image.PostedFile.InputStream);
                }
                catch
                {
                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "invalidFileUpload", string.Format("alert('Error! The selected file \"{0}\" was not saved successfully.');", HttpUtility.JavaScriptStringEncode(uxFileUpload_Image.PostedFile.FileName)), true);
                    return;
                }

                ServiceCatalogEntryImage oldImage = new ServiceCatalogEntryImage(CurrentEditEntry.ServiceCatalogEntryImage.Identifier);

                if (!oldImage.IsNew)
                    ServiceCatalogEntryImageService.Delete(oldImage);

                ServiceCatalogEntryImage oldThumbnail = new ServiceCatalogEntryImage(CurrentEditEntry.ServiceCatalogEntryThumbnail.Identifier);
                if (!oldThumbnail.IsNew)
                    ServiceCatalogEntryImageService.Delete(oldThumbnail);

                //Set the images since the file upload was good
                CurrentEditEntry.ServiceCatalogEntryImage = GenerateImage(uploadedImage, 80);
                CurrentEditEntry.ServiceCatalogEntryThumbnail = GenerateImage(uploadedImage, 18);

                LoadEntryImage(CurrentEditEntry);
            }
        }

        /// <summary>
        /// Scales an image so its longer side becomes dim and the shorter side shrinks by the same
        /// ratio. Images whose sides are both within dim are kept as they are. For example, 400x200
        /// at dim 80 gives offset 320, multiplier 0.2, a scaled short side of 40 and newLength 80,
        /// so the result is 80x40. A 200x200 square gives 80x80 through the scaled length on both
        /// sides. The result is stored as PNG, and a reference to the saved record is returned.
        /// </summary>
        private ServiceCatalogEntryImage GenerateImage(System.Drawing.Image baseImage, double dim)
        {
            System.Drawing.Image returnImage = null;

            if (baseImage.Height > dim || baseImage.Width > dim)
            {
                int maxLength = Math.Max(baseImage.Height, baseImage.Width);
                int minLength = Math.Min(baseImage.Height, baseImage.Width);
                int offset = Math.Abs(maxLength - (int)dim);

                double widthMultiplier = dim / maxLength;
                double scaledMinLength = widthMultiplier * minLength;

                int newLength = maxLength - offset;

                System.Drawing.Image tempLocation = baseImage.GetThumbnailImage(baseImage.Width > baseImage.Height ? newLength : (int)scaledMinLength, baseImage.Height > baseImage.Width ? newLength : (int)scaledMinLength, ThumbnailCallback, IntPtr.Zero);

                returnImage = tempLocation;
            }
            else
                returnImage = baseImage;

            MemoryStream returnStream = new MemoryStream();
            returnImage.Save(returnStream, ImageFormat.Png);

            var thumbnail = new ServiceCatalogEntryImage();
            thumbnail.ImageData = returnStream.ToArray();
            ServiceCatalogEntryImageService.Save(thumbnail);

            return new ServiceCatalogEntryImage(thumbnail.Identifier);
        }

        #endregion //Image Dialog

        #region Dependencies

        protected void uxLinkButton_Dependencies_Click(object sender, EventArgs e)
        {
            // Opens the dialog with the entry's current dependencies and with its Descendents as
            // the candidates.
            ShowDependenciesDialog(CurrentEditEntry.Dependencies, CurrentEditEntry.Descendents);
        }

        /// <summary>
        /// Stores both lists in session, then rebinds the grids, which runs their Selecting
        /// handlers. It opens the dialog on the client and refreshes the update panel so the grids
        /// render during a partial postback.
        /// </summary>
        private void ShowDependenciesDialog(ServiceCatalogEntryCollection dependencies, ServiceCatalogEntryCollection descendents)
        {
            CurrentDependencies = dependencies;
            CurrentDependees = descendents;

            uxGridView_Dependencies.DataBind();
            uxGridView_Dependees.DataBind();

            ScriptManager.RegisterStartupScript(Page, GetType(), "showDependenciesDialog", string.Format("FenvoliaDialog.open('{0}');", uxFenvoliaDialog_Dependencies.ClientID), true);

            uxUpdatePanel_Dependencis.Update();
        }
        #region Dependencies

        /// <summary>
        /// Builds a new list made of the current dependencies plus any rows selected in the
        /// Dependees grid. That is how selected candidates move over. Reading SelectedDependees
        /// clears that grid's selection, so each selection moves once. The new list replaces
        /// CurrentDependencies and is passed to the static Select method.
        /// </summary>
        protected void uxObjectDataSource_Dependencies_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            //Add the currently selected dependees into the CurrentDependencies collection.
            var collection = new ServiceCatalogEntryCollection();
            foreach (ServiceCatalogEntry sce in CurrentDependencies)
                collection.Add(sce);

            foreach (ServiceCatalogEntry sce in SelectedDependees)
                collection.Add(sce);

            //The collection needs to be reset constantly since it builds how we return the data
            CurrentDependencies = collection;
            e.InputParameters.Add("dependencies", collection);
        }

        /// <summary>
        /// Sorts the given collection in place by the first word of the sort expression. The
        /// direction is descending when the expression contains " DESC" and ascending otherwise.
        /// For example, "Name DESC" sorts by Name, descending. An empty expression leaves the order
        /// unchanged.
        /// </summary>
        public static ServiceCatalogEntryCollection uxObjectDataSource_Dependencies_Select(ServiceCatalogEntryCollection dependencies, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                GenericComparer<ServiceCatalogEntry>.SortDirection sortDir = GenericComparer<ServiceCatalogEntry>.SortDirection.Ascending;
                if (sortExpression.Contains(" DESC"))
                    sortDir = GenericComparer<ServiceCatalogEntry>.SortDirection.Descending;

                string[] split = sortExpression.Split(' ');
                string sortColumn = split[0];

                dependencies.Sort(new GenericComparer<ServiceCatalogEntry>(sortDir, sortColumn));
            }

            return dependencies;
        }

        /// <summary>
        /// Rebuilds the dependencies from the grid rows. Rows selected in the Dependencies grid go
        /// back to CurrentDependees, and the rest stay. Each row is rebuilt from its Identifier
        /// data key, so the Contains test must match two separately built entries with the same id.
        /// </summary>
        protected void uxLinkButton_DeleteDependency_Click(object sender, EventArgs e)
        {
            //Build the dependencies collection first.
            CurrentDependencies = new ServiceCatalogEntryCollection();

            //Get the current selection
            ServiceCatalogEntryCollection selectees = SelectedDependencies;

            //Loop through the dependency gridview rows and determine if the row is selected.  If it's not selected, load it into dependencies, if it is 
            //then load it into the dependees collection.
            foreach (GridViewRow row in uxGridView_Dependencies.Rows)
            {
                ServiceCatalogEntry tempEntry = new ServiceCatalogEntry((int)uxGridView_Dependencies.DataKeys[row.RowIndex]["Identifier"], CurrentEditEntry.LoadSpan.Dependencies);
                if (!selectees.Contains(tempEntry))
                    CurrentDependencies.Add(tempEntry);
                else
                    CurrentDependees.Add(tempEntry);
            }

            //Rebind the grids.
            uxGridView_Dependencies.DataBind();
            uxGridView_Dependees.DataBind();
        }

        /// <summary>
        /// Builds an entry from each selected row value in the Dependees grid, loading name and
        /// template names. It then clears that selection, so reading the property changes state and
        /// a second read returns an empty collection.
        /// </summary>
        public ServiceCatalogEntryCollection SelectedDependees
        {
            get
            {
                var returnCollection = new ServiceCatalogEntryCollection();

                returnCollection = new ServiceCatalogEntryCollection();
                foreach (string id in uxGridView_Dependees.RowSelector.SelectedValues)
                {
                    var loadSpan = new ServiceCatalogEntryLoadSpan();
                    loadSpan.Name.Load = true;
                    loadSpan.ChangeTemplate.Name.Load = true;
                    loadSpan.PurchaseTemplate.Name.Load = true;

                    returnCollection.Add(new ServiceCatalogEntry(int.Parse(id), loadSpan));
                }
                uxGridView_Dependees.RowSelector.ClearSelectedRows(uxGridView_Dependees);

                return returnCollection;
            }
        }

        #endregion //Dependencies

        #region Dependees

        /// <summary>
        /// Leaves out every candidate already in CurrentDependencies, so an entry appears in only
        /// one of the two grids. The filtered list is not written back to session.
        /// </summary>
        protected void uxObjectDataSource_Dependees_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            //Remove any entries from the dependees collection that appear in the dependencies collection.
            var collection = new ServiceCatalogEntryCollection();
            foreach (ServiceCatalogEntry sce in CurrentDependees)
            {
                if (!CurrentDependencies.Contains(sce))
                    collection.Add(sce);
            }

            e.InputParameters.Add("dependees", collection);
        }

        /// <summary>
        /// Sorts the dependees the same way uxObjectDataSource_Dependencies_Select sorts the
        /// dependencies.
        /// </summary>
        public static ServiceCatalogEntryCollection uxObjectDataSource_Dependees_Select(ServiceCatalogEntryCollection dependees, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                GenericComparer<ServiceCatalogEntry>.SortDirection sortDir = GenericComparer<ServiceCatalogEntry>.SortDirection.Ascending;
                if (sortExpression.Contains(" DESC"))
                    sortDir = GenericComparer<ServiceCatalogEntry>.SortDirection.Descending;

                string[] split = sortExpression.Split(' ');
                string sortColumn = split[0];

                dependees.Sort(new GenericComparer<ServiceCatalogEntry>(sortDir, sortColumn));
            }

            return dependees;
        }
        #endregion //Dependees


        /// <summary>
        /// Rebinding runs both Selecting handlers. That moves any selected candidates into the
        /// dependencies list and removes them from the candidate grid.
        /// </summary>
        protected void uxLinkButton_UpdateDependencies_Click(object sender, EventArgs e)
        {
            uxGridView_Dependencies.DataBind();
            uxGridView_Dependees.DataBind();
        }

        /// <summary>
        /// Replaces the edited entry's dependencies with one entry per row of the Dependencies
        /// grid, then rebuilds the dependency label. The change reaches the database only through a
        /// later Save.
        /// </summary>
        protected void uxButton_ApplyDependencies_Click(object sender, EventArgs e)
        {
            //Clear the dependency collection first.
            CurrentEditEntry.Dependencies = new ServiceCatalogEntryCollection();

            foreach(GridViewRow row in uxGridView_Dependencies.Rows)
            {
                CurrentEditEntry.Dependencies.Add(new ServiceCatalogEntry((int)uxGridView_Dependencies.DataKeys[row.RowIndex]["Identifier"], CurrentEditEntry.LoadSpan.Dependencies));
            }

            //Rebuild the dependency string in the label
            uxLabel_Dependencies.Text = string.Empty;
            var dependenciesString = new StringBuilder();
            int counter = 0;
            foreach (var dependencyString in CurrentEditEntry.DependencyStrings)
            {
                dependenciesString.AppendFormat("{0}{1}", dependencyString, counter != CurrentEditEntry.DependencyStrings.Count - 1 ? "<br />" : string.Empty);
                counter++;
            }
            uxLabel_Dependencies.Text = dependenciesString.ToString();
        }

        /// <summary>
        /// Only the row selections are cleared. The session lists stay as they are, and the entry's
        /// dependencies are unchanged because Apply did not run.
        /// </summary>
        protected void uxButton_CancelDependencies_Click(object sender, EventArgs e)
        {
            //Deselect the rows in the depenedee/dependency collections.
            uxGridView_Dependees.RowSelector.ClearSelectedRows(uxGridView_Dependees);
            uxGridView_Dependencies.RowSelector.ClearSelectedRows(uxGridView_Dependencies);

            if(!uxTextBox_EditName.Visible)
                ScriptManager.RegisterStartupScript(Page, GetType(), "setTextBoldJS", "setTextBold(true);", true);
        }

        /// <summary>
        /// Builds an entry with an empty load span from each selected row value in the Dependencies
        /// grid, then clears that selection. As with SelectedDependees, reading it consumes the
        /// selection.
        /// </summary>
        public ServiceCatalogEntryCollection SelectedDependencies
        {
            get
            {
                var returnCollection = new ServiceCatalogEntryCollection();

                returnCollection = new ServiceCatalogEntryCollection();
                foreach (string id in uxGridView_Dependencies.RowSelector.SelectedValues)
                {
                    returnCollection.Add(new ServiceCatalogEntry(int.Parse(id), new ServiceCatalogEntryLoadSpan()));
                }
                uxGridView_Dependencies.RowSelector.ClearSelectedRows(uxGridView_Dependencies);

                return returnCollection;
            }
        }
        #endregion //Dependency Dialog

        #endregion //Event Handlers
    }
}

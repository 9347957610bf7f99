/*
 * Shows the incident-category hierarchy as a server-side tree under a synthetic root node whose
 * value is -1. Tree events and link-button clicks become category saves, deletes, copies and
 * customer-access changes. On the first non-postback load the tree is built from the root
 * categories, either in full by recursion or one level at a time, with callback placeholders that
 * fill in their children when expanded; context menus are then assigned per node from its
 * hasEudAccess attribute. Clicking a single node loads that category's details into labels and
 * into rows built on the fly in placeholders. Each change is first saved through CategoryService
 * and then mirrored in the tree nodes, and nearly every path ends by clearing the shared category
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

using Telerik.Web.UI;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.Desktop.UserControls.Configuration.IncidentManagement
{
    /// <summary>
    /// The protected control fields must keep their names, because ASP.NET binds code-behind fields
    /// to the markup controls that have matching IDs.
    /// </summary>
    public class CategoriesTreeView : UserControl
    {
        protected UpdatePanel uxPanel_Categories;
        protected LinkButton uxLinkButton_Add;
        protected LinkButton uxLinkButton_Edit;
        protected LinkButton uxLinkButton_Copy;
        protected LinkButton uxLinkButton_Paste;
        protected LinkButton uxLinkButton_Delete;
        protected LinkButton uxLinkButton_RemoveEudAccess;
        protected LinkButton uxLinkButton_AddEudAccessSingle;
        protected LinkButton uxLinkButton_AddEudAccessrecursive;
        /// <summary>
        /// Every node Value is a category identifier held as a string, except the synthetic root's
        /// "-1". Handlers parse it back with int.Parse.
        /// </summary>
        protected RadTreeView uxTreeView_Categories;
        protected HtmlGenericControl uxDiv_CategoryDetails;
        protected UpdatePanel uxPanel_CategoryDetails;
        protected Label lblEntry;
        protected Label uxLabel_Entry;
        protected Label lblSLAType;
        protected Label uxLabel_SLAType;
        protected Label lblApprovalCycle;
        protected Label uxLabel_ApprovalCycle;
        protected Label lblCallScript;
        protected Label uxLabel_CallScript;
        protected Label lblAvailableToEUD;
        protected Label uxLabel_AvailableToEUD;
        /// <summary>
        /// These placeholders receive rows built on the fly during a node click. Dynamically added
        /// controls are not recreated on the next request, so the placeholders start empty each
        /// time.
        /// </summary>
        protected PlaceHolder uxPlaceholder_CustomFields;
        protected PlaceHolder uxPlaceHolder_OthersToNotify;
        protected PlaceHolder uxPlaceHolder_Skills;
        protected PlaceHolder uxPlaceHolder_Groups;
        protected PlaceHolder uxPlaceHolder_AssociatedCorrTemplates;
        /// <summary>
        /// Reset from the menuid query string on every request, so a value never carries over from
        /// an earlier one.
        /// </summary>
        protected HtmlInputHidden uxHidden_MenuID;
        /// <summary>
        /// The paste handler parses this value as the identifier of the category to copy. The add
        /// handlers show the Paste button only when it is non-empty. Nothing in this class writes
        /// it.
        /// </summary>
        protected HtmlInputHidden uxHidden_CopyNodeID;

        /// <summary>
        /// Defaults to true, so the whole hierarchy is built on the first load. When false,
        /// categories with children are added as placeholder nodes that call back to the server
        /// when expanded.
        /// </summary>
        private bool _loadTreeRecursively = true;

        /// <summary>
        /// Read by LoadCategories and AddCategoryToTree. It must be set before Page_Load's
        /// first-load path runs if it is to affect the initial tree.
        /// </summary>
        public bool LoadTreeRecursively
        {
            get { return _loadTreeRecursively; }
            set { _loadTreeRecursively = value; }
        }

        /// <summary>
        /// A server-side head element is required because both this method and InitializeStyleSheet
        /// add controls to Page.Header. Inserting at index 0 puts this control's stylesheet ahead
        /// of everything already in the head.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (Page.Header == null)
                throw new Exception("The head tag of the page must have runat=\"server\"");

            // Argument {1} comes first in the format string, so a newline comes before the link
            // tag. ResolveUrl makes the stylesheet path relative to this control's own folder.
            var cssInclude = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", ResolveUrl("CategoriesTreeView.ascx.css"), Environment.NewLine));
            Page.Header.Controls.AddAt(0, cssInclude);
            base.OnInit(e);
        }

        /// <summary>
        /// Runs on every request. Only the first request that is neither a postback nor async
        /// builds the tree, its context menus and the skin stylesheet. Later requests work on the
        /// nodes the tree already holds.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            uxHidden_MenuID.Value = Request.QueryString["menuid"];

            // Every full load (the first and each postback) gets the script; a partial postback keeps the one loaded.
            if (!ScriptManager.GetCurrent(Page).IsInAsyncPostBack)
            {
                ScriptManager.GetCurrent(Page).Scripts.Add(new ScriptReference(ResolveUrl("CategoriesTreeView.ascx.js")));
            }

            // If this is the first time through, load the treeview controls
            if (!Page.IsPostBack && !Page.IsAsync)
            {
                // LoadCategories must run before InitializeContextMenu, because the menu loop
                // assigns a ContextMenuID only to the nodes that exist at that moment.
                LoadCategories();

                //Initialize the rad treeview control with contextmenus
                InitializeStyleSheet("FenvoliaOffice2007");
                InitializeContextMenu();

                //If we were passed in a valid query string, grab it and attempt to select a node in the tree
                if (Request.QueryString["categoryID"] != null)
                {
                    // The match is against node values, which are category identifiers. An
                    // identifier that matches no loaded node, such as one still hidden below an
                    // unexpanded placeholder, leaves the tree unchanged.
                    var node = uxTreeView_Categories.FindNodeByValue(Request.QueryString["categoryID"]);
                    if (node != null)
                    {
                        //Clear our selected nodes, and start jumping through levels from our selected node to the root
                        //expanding our nodes along the way until we get to the top
                        node.TreeView.ClearSelectedNodes();
                        // Climbs from the matched node and expands each ancestor, ending at the
                        // level-0 root, whose ParentNode is null. After ClearSelectedNodes, even
                        // the root that LoadCategories selected is no longer selected.
                        while (node.ParentNode != null)
                        {
                            node.ParentNode.Expanded = true;
                            node = node.ParentNode;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds an app-relative path from the skin name: a skin named S gives
        /// ~/RadControls/S/TreeView.S.css. Unlike in OnInit, this link is appended at the end of
        /// the head.
        /// </summary>
        private void InitializeStyleSheet(string style)
        {
            HtmlLink cssLink = new HtmlLink();

            cssLink.Href = "~/RadControls/" + style + "/TreeView." + style + ".css";
            cssLink.Attributes.Add("type", "text/css");
            cssLink.Attributes.Add("rel", "stylesheet");

            Page.Header.Controls.Add(cssLink);
        }

        //Creates our context menus and adds the necessary items to our root and nodecontextmenus
        private void InitializeContextMenu()
        {
            // Nodes refer to these four menus only through ContextMenuID strings. The IDs given
            // here must therefore match the strings used later in the paste methods, the add
            // handler and ChangeNodeEudAccess. The root menu offers only Add and Collapse All.
            RadTreeViewContextMenu rootContextMenu = CreateTreeContextMenu("rootContextMenu", "FenvoliaOffice2007");
            rootContextMenu.Items.Add(new RadMenuItem("Add"));
            rootContextMenu.Items.Add(new RadMenuItem("Collapse All"));

            RadTreeViewContextMenu nodeContextMenu = CreateTreeContextMenu("nodeContextMenu", "FenvoliaOffice2007");
            nodeContextMenu.Items.Add(new RadMenuItem("Add"));
            nodeContextMenu.Items.Add(new RadMenuItem("Edit"));
            nodeContextMenu.Items.Add(new RadMenuItem("Copy"));
            nodeContextMenu.Items.Add(new RadMenuItem("Paste"));
            nodeContextMenu.Items.Add(new RadMenuItem("Delete"));
            nodeContextMenu.Items.Add(new RadMenuItem("Expand All"));
            nodeContextMenu.Items.Add(new RadMenuItem("Collapse All"));

            // Shown for nodes whose hasEudAccess attribute is "True". It adds an entry that
            // removes customer access, on top of the common items.
            RadTreeViewContextMenu nodeWithContextMenu = CreateTreeContextMenu("nodeWithEudAccessContextMenu", "FenvoliaOffice2007");
            nodeWithContextMenu.Items.Add(new RadMenuItem("Add"));
            nodeWithContextMenu.Items.Add(new RadMenuItem("Edit"));
            nodeWithContextMenu.Items.Add(new RadMenuItem("Copy"));
            nodeWithContextMenu.Items.Add(new RadMenuItem("Paste"));
            nodeWithContextMenu.Items.Add(new RadMenuItem("Delete"));
            nodeWithContextMenu.Items.Add(new RadMenuItem("Expand All"));
            nodeWithContextMenu.Items.Add(new RadMenuItem("Collapse All"));
            nodeWithContextMenu.Items.Add(new RadMenuItem("Remove EUD Access (applies to all lower level categories)"));

            // This is the menu ChangeNodeEudAccess switches a node to when access is removed. Its
            // extra parent item groups two sub-items: one for the current category alone, and one
            // that also covers every lower level.
            RadTreeViewContextMenu nodeWithoutContextMenu = CreateTreeContextMenu("nodeWithoutEudAccessContextMenu", "FenvoliaOffice2007");
            nodeWithoutContextMenu.Items.Add(new RadMenuItem("Add"));
            nodeWithoutContextMenu.Items.Add(new RadMenuItem("Edit"));
            nodeWithoutContextMenu.Items.Add(new RadMenuItem("Copy"));
            nodeWithoutContextMenu.Items.Add(new RadMenuItem("Paste"));
            nodeWithoutContextMenu.Items.Add(new RadMenuItem("Delete"));
            nodeWithoutContextMenu.Items.Add(new RadMenuItem("Expand All"));
            nodeWithoutContextMenu.Items.Add(new RadMenuItem("Collapse All"));
            RadMenuItem eudAccessMenuItem = new RadMenuItem("Add EUD Access");
            eudAccessMenuItem.Items.Add(new RadMenuItem("to Current Category"));
            eudAccessMenuItem.Items.Add(new RadMenuItem("to Current Category and All Lower Level Categories"));
            nodeWithoutContextMenu.Items.Add(eudAccessMenuItem);

            uxTreeView_Categories.ContextMenus.Add(rootContextMenu);
            uxTreeView_Categories.ContextMenus.Add(nodeContextMenu);
            uxTreeView_Categories.ContextMenus.Add(nodeWithoutContextMenu);
            uxTreeView_Categories.ContextMenus.Add(nodeWithContextMenu);

            //Check and apply the appropriate context menu to the root node, and all of its children
            foreach (RadTreeNode sourceNode in uxTreeView_Categories.GetAllNodes())
            {
                // Level 0 is only the synthetic root. The attribute is compared with
                // bool.TrueString, the same value AddCategory writes, so any node lacking the
                // attribute falls through to the without-access menu.
                if (sourceNode.Level == 0)
                    sourceNode.ContextMenuID = "rootContextMenu";
                else if (sourceNode.Attributes["hasEudAccess"] == bool.TrueString)
                    sourceNode.ContextMenuID = "nodeWithEudAccessContextMenu";
                else
                    sourceNode.ContextMenuID = "nodeWithoutEudAccessContextMenu";
            }
        }

        //Creates our context menu instance
        private RadTreeViewContextMenu CreateTreeContextMenu(string ID, string skin)
        {
            // Embedded skins are turned off, so the named skin's look must come from stylesheets
            // the page loads itself.
            RadTreeViewContextMenu menu = new RadTreeViewContextMenu();
            menu.ID = ID;
            menu.EnableEmbeddedSkins = false;
            menu.Skin = skin;
            return menu;
        }

        //This loads the initial list of categories
        private void LoadCategories()
        {
            // The root node has no category record; its value "-1" marks it as such throughout
            // this class. AllowEdit false stops inline renaming of it.
            RadTreeNode rootNode = new RadTreeNode("iSupport Categories"); 
            rootNode.Value = "-1";
            rootNode.Selected = true;
            rootNode.Expanded = true;
            rootNode.AllowEdit = false;
            uxTreeView_Categories.Nodes.Add(rootNode);

            //Load the first level of categories
            CategoryLoadSpan loadSpan = new CategoryLoadSpan(false);
            // Each Load flag asks for one property to be filled. AddCategory reads HasChildren,
            // Entry, AvailableToCustomers, CallScript, PendingDeletion and Children, so each of
            // them is requested here.
            loadSpan.HasChildren.Load = true;
            loadSpan.LoadGroupAccessProperties();
            loadSpan.Entry.Load = true;
            loadSpan.AvailableToCustomers.Load = true;
            loadSpan.CallScript.Load = true;
            loadSpan.PendingDeletion.Load = true;

            // Required for determining if a category has children
            loadSpan.Children.Load = true;

            // Only the top level is fetched here. Deeper levels are reached through each
            // category's Children as AddCategory recurses.
            CategoryCollection categories = CategoryCollectionService.GetRootCategories(loadSpan);

            //For each category, recursively create and nest them inside of eachother
            foreach (Category cat in categories)
            {
                // Each top-level category goes under the synthetic root, so real categories start
                // at tree level 1.
                AddCategory(cat, rootNode, LoadTreeRecursively);
            }
        }

        //This function is recursive, will load up the session of the user and build out all the tiers of categories
        private void AddCategory(Category category, RadTreeNode node, bool recursive)
        {
            // Categories flagged PendingDeletion are skipped along with their whole subtree. Each
            // node gets the HTML-encoded entry as its text and the identifier as its value. The
            // (EUD) and (Script) markers are appended after encoding, so their markup renders.
            // hasEudAccess is stored as "True" or "False" for InitializeContextMenu. For example,
            // an entry "A&B" with customer access and a call script becomes "A&amp;B" followed by
            // both markers.
            if (category.PendingDeletion == false)
            {
                // There are three cases. A category with children in recursive mode gets its whole
                // subtree built now. A category with children in non-recursive mode gets a
                // placeholder that expands by server callback. A category with no children becomes
                // a leaf.
                if (category.HasChildren == true)
                {
                    if (recursive == true)
                    {
                        // All three branches set up the node the same way; only the placeholder
                        // branch also sets an expand mode.
                        RadTreeNode childNode = new RadTreeNode(HttpUtility.HtmlEncode(category.Entry), category.Identifier.ToString());
                        if (category.AvailableToCustomers == true)
                        {
                            childNode.Text += "  <font size=\"1\"><i>(EUD)</i></font>";
                            childNode.Attributes["hasEudAccess"] = bool.TrueString;
                        }
                        else
                            childNode.Attributes["hasEudAccess"] = bool.FalseString;
                        if (category.CallScript.Length > 0)
                            childNode.Text += "  <font size=\"1\"><i>(Script)</i></font>";
                        //Add the new node to the node list
                        node.Nodes.Add(childNode);

                        // Each node is attached to its parent before its children are visited, so
                        // the recursion builds the tree from the top down.
                        foreach (Category childCategory in category.Children)
                        {
                            // Required to load all the data to determine if the category is EUD.
                            childCategory.LoadSpan.HasChildren.Load = true;
                            childCategory.LoadSpan.LoadGroupAccessProperties();
                            childCategory.LoadSpan.Entry.Load = true;
                            childCategory.LoadSpan.AvailableToCustomers.Load = true;
                            childCategory.LoadSpan.CallScript.Load = true;
                            childCategory.LoadSpan.PendingDeletion.Load = true;

                            // Required for determining if the category has children
                            childCategory.LoadSpan.Children.Load = true;
                            //Call the function recursively until it goes through all the tiers
                            AddCategory(childCategory, childNode, recursive);
                        }
                    }
                    else
                    {
                        // The placeholder has the same text, value and attribute as a full node,
                        // but no children. ServerSideCallBack makes the tree raise a server expand
                        // on the first expand, which uxTreeView_Categories_NodeExpand answers by
                        // filling the node through AddCategoryToTree.
                        RadTreeNode fakeNode = new RadTreeNode(HttpUtility.HtmlEncode(category.Entry), category.Identifier.ToString());
                        if (category.AvailableToCustomers == true)
                        {
                            fakeNode.Text += "  <font size=\"1\"><i>(EUD)</i></font>";
                            fakeNode.Attributes["hasEudAccess"] = bool.TrueString;
                        }
                        else
                            fakeNode.Attributes["hasEudAccess"] = bool.FalseString;
                        if (category.CallScript.Length > 0)
                            fakeNode.Text += "  <font size=\"1\"><i>(Script)</i></font>";
                        fakeNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;
                        //Add the new node to the node list
                        node.Nodes.Add(fakeNode);
                    }
                }
                else //Child Node
                {
                    //Create a new node
                    RadTreeNode childNode = new RadTreeNode(HttpUtility.HtmlEncode(category.Entry), category.Identifier.ToString());
                    if (category.AvailableToCustomers == true)
                    {
                        childNode.Text += "  <font size=\"1\"><i>(EUD)</i></font>";
                        childNode.Attributes["hasEudAccess"] = bool.TrueString;
                    }
                    else
                        childNode.Attributes["hasEudAccess"] = bool.FalseString;
                    if (category.CallScript.Length > 0)
                        childNode.Text += "  <font size=\"1\"><i>(Script)</i></font>";
                    node.Checkable = true;

                    //Add the new node to the node list. Notice, no recursive call this time (end of the recursive chain)
                    node.Nodes.Add(childNode);
                }
            }
        }

        //When a user "pastes" a node, it finds the location where the user asked to paste, makes a copy of the
        //category they selected to copy, then assigns the copy's children and parent to the appropriate values.
        //Finally, it calls the function again with all the children it has.
        private void PasteCategory(Category categoryToCopy, Category whereToPaste, RadTreeNode whereToPasteNode)
        {
            // Builds an unsaved copy of categoryToCopy with a fresh Guid under whereToPaste, and
            // recurses for the source's children. The level is one below the target, or 1 when the
            // target reports a level below 1. For example, pasting under a level-2 category gives
            // level 3.
            Category categoryToSave = new Category();

            if (whereToPaste.Level >= 1)
                categoryToSave.Level = whereToPaste.Level + 1;
            else
                categoryToSave.Level = 1;

            // The parent is the target entity itself. Recursive calls pass in the copy that was
            // just saved, so the children refer to a parent that already has an identifier.
            categoryToSave.Parent = whereToPaste;
            categoryToSave.Guid = Guid.NewGuid();
            categoryToSave.ApprovalCycle = categoryToCopy.ApprovalCycle;
            categoryToSave.AvailableToCustomers = categoryToCopy.AvailableToCustomers;
            categoryToSave.CallScript = categoryToCopy.CallScript;

            // Copies the source's custom field definitions into a new collection. The first field
            // is saved with CollectionID 0. The ID each save returns becomes the next field's
            // CollectionID, and in the end it becomes the category's collection identifier. With
            // no definitions the loop never runs and the copy keeps collection 0.
            var customFieldLoadSpan = new CustomFieldDefinitionLoadSpan(true);
            var cfDefinitionCollection = CustomFieldDefinitionCollectionService.Get(categoryToCopy.CustomFieldCollectionIdentifier, customFieldLoadSpan);
            int newCollectionId = 0;

            using (CustomFieldProxyService proxyService = new CustomFieldProxyService())
            {
                foreach (CustomFieldDefinition cfDef in cfDefinitionCollection)
                {
                    CustomFieldData cfData = new CustomFieldData();
                    cfData.CollectionID = newCollectionId;
                    cfData.AvailableToCustomers = cfDef.AvailableToCustomers;
                    // Customer access lists are copied field by field. The first column of each
                    // row is cast to int, so it must hold integers. When the helper reports no
                    // rows, the list stays empty.
                    DataSet eudsWithAccess = proxyService.GetEudsWithAccess(cfDef.Identifier);
                    if (Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(eudsWithAccess))
                        foreach (DataRow row in eudsWithAccess.Tables[0].Rows)
                            cfData.EudsWithAccessIds.Add((int)row[0]);
                    cfData.DefaultValue = cfDef.DefaultValue;
                    cfData.Label = cfDef.Label;
                    cfData.Options = cfDef.Options;
                    cfData.Row = cfDef.Position;
                    cfData.RequiredOnSave = cfDef.Requiered;
                    cfData.RequiredOnClose = cfDef.RequieredOnClose;
                    // The type passes from the entity enum to the proxy enum through its integer
                    // value, so the two enums must keep the same numbering.
                    cfData.Type = (Fenvolia.cSupport.Data.Proxy.CustomFieldType)(int)cfDef.Type;

                    newCollectionId = proxyService.SaveCustomField(cfData, Fenvolia.cSupport.Data.Proxy.CustomCollectionType.INCIDENTS);
                }
            }

            categoryToSave.CustomFieldCollectionIdentifier = newCollectionId;

            categoryToSave.Entry = categoryToCopy.Entry;
            categoryToSave.GroupsWithAccess = categoryToCopy.GroupsWithAccess;
            categoryToSave.HasChildren = categoryToCopy.HasChildren;
            categoryToSave.OtherCustomersToNotify = categoryToCopy.OtherCustomersToNotify;
            categoryToSave.OtherRepsToNotify = categoryToCopy.OtherRepsToNotify;
            // The load flag is raised on the source before its SLA is read. The copy gets a new
            // ServiceLevelAgreement built only from that identifier, not the source's object.
            categoryToCopy.LoadSpan.ServiceLevelAgreement.Load = true;
            categoryToSave.ServiceLevelAgreement = new ServiceLevelAgreement(categoryToCopy.ServiceLevelAgreement.Identifier);
            categoryToSave.Skills = new SkillCollection();
            categoryToCopy.LoadSpan.Skills.SupportRepresentative.Load = true;
            // Skills are rebuilt rather than shared. Each new Skill copies the source level and
            // points to the same support representative by identifier.
            foreach (Skill srcSkill in categoryToCopy.Skills)
            {
                Skill newSkill = new Skill();
                srcSkill.LoadSpan.Level.Load = true;
                newSkill.Level = srcSkill.Level;
                srcSkill.LoadSpan.SupportRepresentative.Load = true;
                newSkill.SupportRepresentative = new SupportRepresentative(srcSkill.SupportRepresentative.Identifier);
                categoryToSave.Skills.Add(newSkill);                
            } 
          
            categoryToSave.SlaID = categoryToCopy.SlaID;

            // Starts as a blank node with an empty Value. The catch blocks use that to tell
            // whether the save failed before the real node was created.
            RadTreeNode pastedNode = new RadTreeNode();
            try
            {
                // The category is saved before its node is built, so the node Value can carry the
                // identifier the save assigned. The cache is cleared after every save, including
                // the save for each recursive child.
                CategoryService.Save(categoryToSave);
                ResetCategoryCache();
                pastedNode = new RadTreeNode(HttpUtility.HtmlEncode(categoryToSave.Entry), categoryToSave.Identifier.ToString());
                if (categoryToSave.AvailableToCustomers == true)
                {
                    pastedNode.Text += "  <font size=\"1\"><i>(EUD)</i></font>";
                }
                if (categoryToSave.CallScript.Length > 0)
                    pastedNode.Text += "  <font size=\"1\"><i>(Script)</i></font>";
                // The new node is attached and expanded before any children are pasted, so each
                // recursive call adds its node under pastedNode. Both branches give the node
                // nodeContextMenu rather than one of the access-specific menus.
                if (categoryToCopy.HasChildren == true)
                {
                    pastedNode.ContextMenuID = "nodeContextMenu";
                    whereToPasteNode.Nodes.Add(pastedNode);
                    pastedNode.Expanded = true;

                    categoryToCopy.LoadSpan.Children.Load = true;
                    // Each child gets its full load span before the recursion reads the fields it
                    // copies, such as skills, SLA and the custom field collection.
                    foreach (Category childCategory in categoryToCopy.Children)
                    {
                        childCategory.LoadSpan.LoadAllProperties();
                        PasteCategory(childCategory, categoryToSave, pastedNode);
                    }
                }
                else //Child Node
                {
                    //Assign the node the appropriate context menu id
                    pastedNode.ContextMenuID = "nodeContextMenu";

                    //Add the node to the appropriate node collection
                    whereToPasteNode.Nodes.Add(pastedNode);
                    pastedNode.Expanded = true;
                }
            }
            catch (DuplicateEntryException ex)
            {
                // Removes the new node from the target only when it was created and attached, then
                // rethrows to the paste handler. Every recursive call runs inside its caller's
                // try, so a failure deep in the copy unwinds level by level. Each level removes
                // its own node on the way, and no partial subtree stays in the tree.
                if (pastedNode.Value != string.Empty && whereToPasteNode.Nodes.FindNodeByValue(pastedNode.Value) != null)
                    whereToPasteNode.Nodes.Remove(pastedNode);
                throw;
            }
            catch (CategoryConstraintException ex)
            {
                // Same cleanup and rethrow as above, for a depth-constraint failure.
                if (pastedNode.Value != string.Empty && whereToPasteNode.Nodes.FindNodeByValue(pastedNode.Value) != null)
                    whereToPasteNode.Nodes.Remove(pastedNode);
                throw;
            }
        }

        //When a user "pastes" a category in the root node, it makes a copy of the 
        //category they selected to copy, then assigns the copy's children to the appropriate values.        
        private void PasteCategoryToRoot(Category categoryToCopy)
        {
            // Works like PasteCategory, but with the synthetic root as the target. The copy always
            // gets level 1 and no parent, and its children are pasted through PasteCategory under
            // the new category.
            Category categoryToSave = new Category();
            // Found through the root's "-1" value. LoadCategories always adds that node.
            RadTreeNode rootNode = uxTreeView_Categories.Nodes.FindNodeByValue("-1");

            categoryToSave.Level = 1;

            categoryToSave.Parent = null;
            categoryToSave.Guid = Guid.NewGuid();
            categoryToSave.ApprovalCycle = categoryToCopy.ApprovalCycle;
            categoryToSave.AvailableToCustomers = categoryToCopy.AvailableToCustomers;
            categoryToSave.CallScript = categoryToCopy.CallScript;

            var customFieldLoadSpan = new CustomFieldDefinitionLoadSpan(true);
            var cfDefinitionCollection = CustomFieldDefinitionCollectionService.Get(categoryToCopy.CustomFieldCollectionIdentifier, customFieldLoadSpan);
            int newCollectionId = 0;

            using (CustomFieldProxyService proxyService = new CustomFieldProxyService())
            {
                foreach (CustomFieldDefinition cfDef in cfDefinitionCollection)
                {
                    CustomFieldData cfData = new CustomFieldData();
                    cfData.CollectionID = newCollectionId;
                    cfData.AvailableToCustomers = cfDef.AvailableToCustomers;
                    DataSet eudsWithAccess = proxyService.GetEudsWithAccess(cfDef.Identifier);
                    if (Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(eudsWithAccess))
                        foreach (DataRow row in eudsWithAccess.Tables[0].Rows)
                            cfData.EudsWithAccessIds.Add((int)row[0]);
                    cfData.DefaultValue = cfDef.DefaultValue;
                    cfData.Label = cfDef.Label;
                    cfData.Options = cfDef.Options;
                    cfData.Row = cfDef.Position;
                    cfData.RequiredOnSave = cfDef.Requiered;
                    cfData.RequiredOnClose = cfDef.RequieredOnClose;
                    cfData.Type = (Fenvolia.cSupport.Data.Proxy.CustomFieldType)(int)cfDef.Type;

                    newCollectionId = proxyService.SaveCustomField(cfData, Fenvolia.cSupport.Data.Proxy.CustomCollectionType.INCIDENTS);
                }
            }

            categoryToSave.CustomFieldCollectionIdentifier = newCollectionId;

            categoryToSave.Entry = categoryToCopy.Entry;
            categoryToSave.GroupsWithAccess = categoryToCopy.GroupsWithAccess;
            categoryToSave.HasChildren = categoryToCopy.HasChildren;
            categoryToSave.OtherCustomersToNotify = categoryToCopy.OtherCustomersToNotify;
            categoryToSave.OtherRepsToNotify = categoryToCopy.OtherRepsToNotify;
            categoryToCopy.LoadSpan.ServiceLevelAgreement.Load = true;
            categoryToSave.ServiceLevelAgreement = new ServiceLevelAgreement(categoryToCopy.ServiceLevelAgreement.Identifier);
            categoryToSave.Skills = new SkillCollection();
            foreach (Skill srcSkill in categoryToCopy.Skills)
            {
                Skill newSkill = new Skill();
                newSkill.Level = srcSkill.Level;
                srcSkill.LoadSpan.SupportRepresentative.Load = true;
                newSkill.SupportRepresentative = new SupportRepresentative(srcSkill.SupportRepresentative.Identifier);
                categoryToSave.Skills.Add(newSkill);
            }            

            categoryToSave.SlaID = categoryToCopy.SlaID;

            RadTreeNode pastedNode = new RadTreeNode();
            try
            {
                CategoryService.Save(categoryToSave);
                pastedNode = new RadTreeNode(HttpUtility.HtmlEncode(categoryToSave.Entry), categoryToSave.Identifier.ToString());
                if (categoryToSave.AvailableToCustomers == true)
                {
                    pastedNode.Text += "  <font size=\"1\"><i>(EUD)</i></font>";
                }
                if (categoryToSave.CallScript.Length > 0)
                    pastedNode.Text += "  <font size=\"1\"><i>(Script)</i></font>";
                if (categoryToCopy.HasChildren == true)
                {
                    pastedNode.ContextMenuID = "nodeContextMenu";
                    rootNode.Nodes.Add(pastedNode);
                    pastedNode.Expanded = true;

                    foreach (Category childCategory in categoryToCopy.Children)
                    {
                        childCategory.LoadSpan.LoadAllProperties();
                        PasteCategory(childCategory, categoryToSave, pastedNode);
                    }
                }
                else //Child Node
                {
                    //Assign the node the appropriate context menu id
                    pastedNode.ContextMenuID = "nodeContextMenu";

                    //Add the node to the appropriate node collection
                    rootNode.Nodes.Add(pastedNode);
                    pastedNode.Expanded = true;
                }
            }
            catch (DuplicateEntryException ex)
            {
                // Removes the new node from the root only when it was created, then rethrows. The
                // paste handler rolls back the transaction and clears the cache.
                if (pastedNode.Value != string.Empty && rootNode.Nodes.FindNodeByValue(pastedNode.Value) != null)
                    rootNode.Nodes.Remove(pastedNode);
                throw;
            }
            catch (CategoryConstraintException ex)
            {
                if (pastedNode.Value != string.Empty && rootNode.Nodes.FindNodeByValue(pastedNode.Value) != null)
                    rootNode.Nodes.Remove(pastedNode);
                throw;
            }
            // Reached only when the whole copy succeeded. Here the cache is cleared once at the
            // end, not after each save; on failure the exceptions leave before this line.
            ResetCategoryCache();
        }

        //This function will add a category to the tree recursively. This function is used when a user
        //attempts to load a category that has not yet been loaded and they need to add it to the appropriate
        //location
        private void AddCategoryToTree(Category currentCategory, RadTreeNode node)
        {
            // The children are passed through GetAllowedCagetoriesForRep together with the current
            // representative's groups, and only what it returns is added. With LoadTreeRecursively
            // true, each returned child's whole subtree is added at once.
            CategoryCollection childrenCategories = Fenvolia.cSupport.Services.CategoryCollectionService.GetAllowedCagetoriesForRep(currentCategory.Children, CurrentRepProxyService.SupportRepresentative.Groups);

            //Add each child category recusively
            foreach (Category cat in childrenCategories)
            {
                AddCategory(cat, node, LoadTreeRecursively); // Recursive call if 'LoadTreeRecursively' is enabled
            }

            // Switching to ClientSide after the node is filled stops later expands of the same
            // node from calling the server again.
            node.ExpandMode = TreeNodeExpandMode.ClientSide; // Reset the expand mode to client side
        }

        /// <summary>
        /// Raised for placeholder nodes created with ServerSideCallBack. The load span covers the
        /// expanded category's own fields plus HasChildren, group access, Entry, CallScript and
        /// PendingDeletion for its children, which AddCategory reads for each child.
        /// </summary>
        protected void uxTreeView_Categories_NodeExpand(object o, RadTreeNodeEventArgs e)
        {
            //Load this category a second time, this time with entire children load span (its children's children will load up)
            CategoryLoadSpan loadSpan = new CategoryLoadSpan(false);
            loadSpan.HasChildren.Load = true;
            loadSpan.LoadGroupAccessProperties();
            loadSpan.Entry.Load = true;
            loadSpan.CallScript.Load = true;
            loadSpan.PendingDeletion.Load = true;
            loadSpan.Children.HasChildren.Load = true;
            loadSpan.Children.LoadGroupAccessProperties();
            loadSpan.Children.Entry.Load = true;
            loadSpan.Children.CallScript.Load = true;
            loadSpan.Children.PendingDeletion.Load = true;
            
            // The expanded node's Value is the category identifier, parsed back to an int.
            Category cat = CategoryService.Get(int.Parse(e.Node.Value), loadSpan);

            //Add the appropriate child cateogory nodes to the treeview
            AddCategoryToTree(cat, e.Node);
        }

        //This function handles all the different drag and drop scenarios, and uses a helper function
        //to let us know which scenario was just performed
        protected void uxTreeView_Categories_HandleDrop(object sender, RadTreeNodeDragDropEventArgs e)
        {
            //Grab all the necessary values to determine how to carry out the node move.
            RadTreeNode sourceNode = e.SourceDragNode;
            RadTreeNode destNode = e.DestDragNode;
            RadTreeViewDropPosition dropPosition = e.DropPosition;

            // A drop with no destination node changes nothing. Otherwise the depth check runs
            // first, and it may show an alert and stop the move. With several nodes selected, each
            // one moves on its own to the same destination and position, in selection order.
            if (destNode != null && CheckDropLevel(sourceNode, destNode, dropPosition))
            {
                if (sourceNode.TreeView.SelectedNodes.Count <= 1)
                {
                    //Perform our drag and drop
                    PerformDragAndDrop(dropPosition, sourceNode, destNode);
                }
                else if (sourceNode.TreeView.SelectedNodes.Count > 1)
                {
                    foreach (RadTreeNode selectedNode in sourceNode.TreeView.SelectedNodes)
                    {
                        PerformDragAndDrop(dropPosition, selectedNode, destNode);
                    }
                }

                //Go through each node and expand it, this way, we will always be able to see
                //where we performed our drag and drop
                sourceNode.TreeView.ClearSelectedNodes();
                // Expands the destination and each ancestor so the moved nodes are visible.
                // destNode serves as the climbing cursor and ends up null.
                while (destNode != null)
                {
                    destNode.Expanded = true;
                    destNode = destNode.ParentNode;
                }
            }

            // The cache is cleared even when the drop was refused or had no destination.
            ResetCategoryCache();
        }

        /// <summary>
        /// Allows a drop when the deepest level in the moved subtree, once shifted to its new
        /// place, stays within the configured depth. The new depth is destLevel + extraLevels +
        /// maxChildDepth - sourceLevel + 1. For example, moving a level-2 node whose deepest
        /// descendant is at level 4 onto a level-3 node gives 3 + 0 + 4 - 2 + 1 = 6, which must not
        /// exceed the configured depth.
        /// </summary>
        private bool CheckDropLevel(RadTreeNode sourceNode, RadTreeNode destNode, RadTreeViewDropPosition dropPosition)
        {
            int sourceLevel, destLevel, sourceLevelMaxChildDepth, extraLevels;

            // Above or Below makes the node a sibling, so it lands at destLevel. Over makes it a
            // child at destLevel + 1. The -1 accounts for that difference.
            extraLevels = (dropPosition == RadTreeViewDropPosition.Above || dropPosition == RadTreeViewDropPosition.Below) ? -1 : 0;

            // With one or no nodes selected, only the dragged node is checked. With several, each
            // selected node is checked against the same destination, and the first one that
            // exceeds the depth rejects the whole drop.
            if (sourceNode.TreeView.SelectedNodes.Count <= 1)
            {
                sourceLevel = sourceNode.Level;
                destLevel = destNode.Level;
                sourceLevelMaxChildDepth = 0;

                sourceLevelMaxChildDepth = SearchChildren(sourceNode, sourceLevelMaxChildDepth);

                if ((destLevel + extraLevels + sourceLevelMaxChildDepth) - sourceLevel + 1 > SysConfig.Incident.Categories.Depth)
                {
                    // The alert is registered as startup script for the response. Other alerts in
                    // this class use the same "resizeSkills" key, and a second registration with
                    // the same type and key in one request is ignored.
                    ScriptManager.RegisterStartupScript(Page, GetType(), "resizeSkills", "alert('The proposed change would exceed the maximum number of configured category levels.');", true);
                    return false;
                }
                else
                    return true;
            }
            else
            {
                foreach (RadTreeNode selectedNode in sourceNode.TreeView.SelectedNodes)
                {
                    sourceLevel = selectedNode.Level;
                    destLevel = destNode.Level;
                    sourceLevelMaxChildDepth = 0;

                    sourceLevelMaxChildDepth = SearchChildren(selectedNode, sourceLevelMaxChildDepth);

                    if ((destLevel + extraLevels + sourceLevelMaxChildDepth) - sourceLevel + 1 > SysConfig.Incident.Categories.Depth)
                    {
                        ScriptManager.RegisterStartupScript(Page, GetType(), "resizeSkills", "alert('The proposed change would exceed the maximum number of configured category levels.');", true);
                        return false;
                    }                    
                }

                return true;
            }                                
        }

        /// <summary>
        /// Returns the largest Level in the subtree rooted at treeNode, starting from maxLevel.
        /// Callers pass 0, so the result is never below the node's own level. For example, a
        /// level-2 node with a child at level 3 and a grandchild at level 4 returns 4. Only nodes
        /// currently in the tree are counted.
        /// </summary>
        private int SearchChildren(RadTreeNode treeNode, int maxLevel)
        {
            int newMaxLevel = maxLevel;

            if (treeNode.Level > maxLevel)
                newMaxLevel = treeNode.Level;

            if (treeNode.Nodes.Count > 0)
            {
                foreach (RadTreeNode childNode in treeNode.Nodes)
                {
                   newMaxLevel = SearchChildren(childNode, newMaxLevel);
                }
            }

            return newMaxLevel;
        }

        /// <summary>
        /// Raised after an inline rename. The category is reloaded and given the new text. Its
        /// parent, level and HasChildren are recomputed from the node's place in the tree. A parent
        /// at level 0 is the synthetic root, so the category gets no parent.
        /// </summary>
        protected void uxTreeView_Categories_NodeEdit(object o, RadTreeNodeEditEventArgs e)
        {
            RadTreeNode node = e.Node;

            //Grab the category that was edited, save it, reset the cache
            Category cat = CategoryService.Get(int.Parse(node.Value), new CategoryLoadSpan(true));

            cat.Entry = e.Text;
            cat.Parent = node.ParentNode.Level > 0 ? new Category(int.Parse(node.ParentNode.Value)) : null;
            cat.Level = node.Level;
            cat.HasChildren = node.Nodes.Count > 0 ? true : false;
            
            try
            {
                CategoryService.Save(cat);
                // The node text is set only after a successful save, HTML-encoded. It replaces the
                // whole text, including any (EUD) or (Script) markers the node showed.
                node.Text = HttpUtility.HtmlEncode(e.Text);
            }
            catch (DuplicateEntryException ex)
            {
                // On a duplicate name or a depth violation, an alert is registered and the method
                // returns. The node text is not set, ancestors are not expanded, and only the
                // cache is cleared.
                ScriptManager.RegisterStartupScript(Page, GetType(), "duplicateEntryException", "alert('A category entry already exists at this level with the same name.');", true);
                ResetCategoryCache();                
                return;
            }
            catch (CategoryConstraintException ex)
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "resizeSkills", "alert('You have exceeded the maximum number of configured category levels.');", true);
                ResetCategoryCache();
                return;
            }
             
            //Go through each node and expand it, this way, we will always be able to see
            //where we performed our edit
            while (node.ParentNode != null)
            {
                node.ParentNode.Expanded = true;
                node = node.ParentNode;
            }

            ResetCategoryCache();
        }

        /// <summary>
        /// Clears the category cache held by SysConfig.Global. Each mutating path here calls it so
        /// that later category reads are not served from stale cached data.
        /// </summary>
        private void ResetCategoryCache()
        {
            SysConfig.Global.ClearCategoryCache();
        }

        //This function sends the information, for a given node, over to CategoryService
        protected void uxTreeView_Categories_NodeClick(object sender, RadTreeNodeEventArgs e)
        {
            // Details are filled only when exactly one node is selected. The cache is cleared
            // first, so the loaded category is not taken from cached data.
            if (uxTreeView_Categories.SelectedNodes.Count == 1)
            {
                Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.ClearCategoryCache();
                CategoryLoadSpan loadSpan = new CategoryLoadSpan();

                loadSpan.Entry.Load = true;
                loadSpan.SlaID.Load = true;
                loadSpan.SlaID.Load = true;
                loadSpan.ApprovalCycle.Load = true;
                loadSpan.ApprovalCycle.Name.Load = true;
                loadSpan.CallScript.Load = true;
                loadSpan.AvailableToCustomers.Load = true;
                loadSpan.CustomFieldCollectionIdentifier.Load = true;
                loadSpan.OtherCustomersToNotify.Load = true;
                loadSpan.OtherCustomersToNotify.DisplayName.Load = true;
                loadSpan.Skills.Level.Load = true;
                loadSpan.Skills.LevelLabel.Load = true;
                loadSpan.Skills.RepDisplayName.Load = true;
                loadSpan.Skills.RepId.Load = true;
                loadSpan.Skills.SupportRepresentative.Load = true;
                loadSpan.GroupsWithAccess.Load = true;
                loadSpan.GroupsWithAccess.Name.Load = true;
                loadSpan.GroupsWithAccess.GroupType.Load = true;
                loadSpan.AssociatedCorrespondenceTemplates.Load = true;

                RadTreeNode treeNode = uxTreeView_Categories.SelectedNode;
                // The root's "-1" fails the greater-than-zero test, so clicking the root fills no
                // details.
                if (treeNode.Value != null && int.Parse(treeNode.Value) > 0) //Testing for null to avoid exception when dragging a hierarchy outside the root node
                {
                    //If the user has selected a valid category with an ID, get the category
                    Category categoryToDisplay = CategoryService.Get(int.Parse(treeNode.Value), loadSpan);

                    uxLabel_Entry.Text = HttpUtility.HtmlEncode(categoryToDisplay.Entry);
                        
                    //SLA stuff
                    if (categoryToDisplay.SlaID != 0)
                    {
                        // An SlaID of 0 means no SLA and empties the label. Otherwise the name
                        // comes from the first row of the "SLA" table. Any failure, including a
                        // missing table or row, empties the label, and the DataSet is disposed in
                        // either case.
                        DataSet ds = new DataSet();
                        using (Fenvolia.cSupport.Data.Proxy.SLAProxyService proxy = new Fenvolia.cSupport.Data.Proxy.SLAProxyService())
                        {
                            try
                            {
                                ds = proxy.GetSLAByID(categoryToDisplay.SlaID.ToString());
                                uxLabel_SLAType.Text = ds.Tables["SLA"].Rows[0]["SLA_NAME"].ToString();
                            }
                            catch
                            {
                                uxLabel_SLAType.Text = string.Empty;
                            }
                            finally
                            {
                                ds.Dispose();
                            }
                        }
                    }
                    else
                        uxLabel_SLAType.Text = string.Empty;

                    //Approval cycle stuff
                    if (SysConfig.Incident.Approvals.Enabled)
                    {
                        // When approvals are disabled, this label keeps whatever text it already
                        // had.
                        uxLabel_ApprovalCycle.Text = categoryToDisplay.ApprovalCycle.Name;
                    }

                    uxLabel_CallScript.Text = categoryToDisplay.CallScript;

                    uxLabel_AvailableToEUD.Text = categoryToDisplay.AvailableToCustomers ? "Yes" : "No";

                    //Custom field stuff
                    if (categoryToDisplay.CustomFieldCollectionIdentifier != 0)
                    {
                        // The fetch is made by category identifier. The collection identifier only
                        // decides whether to fetch at all.
                        using (CustomFieldProxyService proxyService = new CustomFieldProxyService())
                        {
                            DataSet customFields = null;
                            customFields = proxyService.GetCustomFieldsForCategory(categoryToDisplay.Identifier);
                            // Only the first table is rendered, and it must have ID, LABEL and
                            // TYPE columns.
                            RenderCustomFieldValues(customFields.Tables[0], uxPlaceholder_CustomFields.Controls);
                        }
                    }

                    //Render out the page
                    if (categoryToDisplay.OtherCustomersToNotify.Count > 0)
                        RenderOthersToNotify(categoryToDisplay.OtherCustomersToNotify, uxPlaceHolder_OthersToNotify.Controls);
                    // Customers and representatives to notify both go into the same placeholder,
                    // customers first, each list with its own header.
                    if (categoryToDisplay.OtherRepsToNotify.Count > 0)
                        RenderOthersToNotifyReps(categoryToDisplay.OtherRepsToNotify, uxPlaceHolder_OthersToNotify.Controls);
                    if (categoryToDisplay.Skills.Count > 0)
                        RenderSkills(categoryToDisplay.Skills, uxPlaceHolder_Skills.Controls);
                    if (categoryToDisplay.GroupsWithAccess.Count > 0)
                        RenderGroups(categoryToDisplay.GroupsWithAccess, uxPlaceHolder_Groups.Controls);
                    if (categoryToDisplay.AssociatedCorrespondenceTemplates.Count > 0)
                        RenderAssociatedCorrespondenceTemplates(categoryToDisplay.AssociatedCorrespondenceTemplates, uxPlaceHolder_AssociatedCorrTemplates.Controls);
                }
            }
        }

        /// <summary>
        /// Appends a header row, then one row per data row. Each row is a line break followed by a
        /// spacer label, a name label and a type label. Control IDs are built from the ID column,
        /// so IDs must be unique within the table. A row's labels are added only when both its
        /// label and its display type are non-empty, but its line break is added regardless. Each
        /// row opens its own proxy to look up the type text.
        /// </summary>
        private void RenderCustomFieldValues(DataTable srcTable, ControlCollection collection)
        {
            HtmlGenericControl linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            Label lblCustomFieldsHeader = new Label();
            lblCustomFieldsHeader.ID = "lblCustomFields";
            // With AssociatedControlID set, a Label renders as an HTML label element pointing at
            // the given control. Each label here points at the next one in its row.
            lblCustomFieldsHeader.AssociatedControlID = "lblCustomFieldHeader";
            lblCustomFieldsHeader.Text = "Custom Fields:";
            lblCustomFieldsHeader.CssClass = "label";

            Label lblHeader1 = new Label();
            lblHeader1.ID = "lblCustomFieldHeader";
            lblHeader1.AssociatedControlID = "uxLabel_CustomField_Header";
            lblHeader1.Text = "Label";
            lblHeader1.CssClass = "column1";
            lblHeader1.Font.Underline = true;

            Label lblHeader2 = new Label();
            lblHeader2.ID = "uxLabel_CustomField_Header";
            lblHeader2.Text = "Type";
            lblHeader2.Font.Underline = true;
            lblHeader2.CssClass = "column2";

            collection.Add(lblCustomFieldsHeader);
            collection.Add(lblHeader1);
            collection.Add(lblHeader2);

            string lblText1 = "";
            string lblText2 = "";

            foreach (DataRow row in srcTable.Rows)
            {
                linebreaker = new HtmlGenericControl();
                linebreaker.InnerHtml = "<br>";
                collection.Add(linebreaker);

                string lblSpacerID = "lblCustomFieldSpacer_" + row["ID"].ToString();
                string lblNameID = "lblCustomField_" + row["ID"].ToString();
                string lblValueID = "uxLabel_CustomField_" + row["ID"].ToString();

                lblCustomFieldsHeader = new Label();
                lblCustomFieldsHeader.ID = lblSpacerID;
                lblCustomFieldsHeader.AssociatedControlID = lblNameID;
                // The text is written as markup, so the spacer renders as a non-breaking space and
                // keeps the label column occupied in data rows.
                lblCustomFieldsHeader.Text = "&nbsp;";
                lblCustomFieldsHeader.CssClass = "label";

                lblText1 = row["LABEL"].ToString();

                lblHeader1 = new Label();
                lblHeader1.ID = lblNameID;
                lblHeader1.AssociatedControlID = lblValueID;
                lblHeader1.Text = lblText1;
                lblHeader1.CssClass = "column1";

                using (CustomFieldProxyService srv = new CustomFieldProxyService())
                {
                    // TYPE is read as text and parsed, so it must hold an integer. The proxy turns
                    // it into display text.
                    lblText2 = srv.GetCustomFieldTypeForDisplay(int.Parse(row["TYPE"].ToString()));
                }                

                lblHeader2 = new Label();
                lblHeader2.ID = lblValueID;
                lblHeader2.Text = lblText2;
                lblHeader2.CssClass = "column2";

                if (lblHeader2.Text != string.Empty && lblHeader1.Text != string.Empty)
                {
                    collection.Add(lblCustomFieldsHeader);
                    collection.Add(lblHeader1);
                    collection.Add(lblHeader2);
                }
            }

            linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            return;
        }

        /// <summary>
        /// Uses the same row layout as the custom field list, with a single Name column. Display
        /// names are HTML-encoded, and a customer with an empty name gets only a line break.
        /// </summary>
        private void RenderOthersToNotify(CustomerCollection othersToNotify, ControlCollection collection)
        {
            HtmlGenericControl linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            Label lblOthersToNotifysHeader = new Label();
            lblOthersToNotifysHeader.ID = "lblOthersToNotifyHeader";
            lblOthersToNotifysHeader.AssociatedControlID = "uxLabel_OthersToNotify_Header";
            lblOthersToNotifysHeader.Text = "Others To Notify:";
            lblOthersToNotifysHeader.CssClass = "label";

            Label lblHeader = new Label();
            lblHeader.ID = "uxLabel_OthersToNotify_Header";
            lblHeader.Text = "Name";
            lblHeader.Font.Underline = true;
            lblHeader.CssClass = "content";                

            collection.Add(lblOthersToNotifysHeader);
            collection.Add(lblHeader);

            foreach (Customer OTN in othersToNotify)
            {
                linebreaker = new HtmlGenericControl();
                linebreaker.InnerHtml = "<br>";
                collection.Add(linebreaker);

                string lblSpacerID = "lblOthersToNotifySpacer_" + OTN.Identifier.ToString();
                string lblValueID = "uxLabel_OthersToNotify_" + OTN.Identifier.ToString();

                lblOthersToNotifysHeader = new Label();
                lblOthersToNotifysHeader.ID = lblSpacerID;
                lblOthersToNotifysHeader.AssociatedControlID = lblValueID;
                lblOthersToNotifysHeader.Text = "&nbsp;";
                lblOthersToNotifysHeader.CssClass = "label";

                lblHeader = new Label();
                lblHeader.ID = lblValueID;
                lblHeader.Text = HttpUtility.HtmlEncode(OTN.DisplayName);
                lblHeader.CssClass = "content";                

                if (lblHeader.Text != string.Empty)
                {
                    collection.Add(lblOthersToNotifysHeader);
                    collection.Add(lblHeader);
                }
            }

            linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            return;
        }

        /// <summary>
        /// Uses the same layout as the customer list. Its ID prefixes differ, so both lists can
        /// share one placeholder without clashing IDs. A representative with an empty display name
        /// gets only a line break.
        /// </summary>
        private void RenderOthersToNotifyReps(SupportRepresentativeCollection othersToNotifyReps, ControlCollection collection)
        {
            HtmlGenericControl linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            Label lblOthersToNotifysHeader = new Label();
            lblOthersToNotifysHeader.ID = "lblOthersToNotifyRepsHeader";
            lblOthersToNotifysHeader.AssociatedControlID = "uxLabel_OthersToNotifyReps_Header";
            lblOthersToNotifysHeader.Text = "Other Reps To Notify:";
            lblOthersToNotifysHeader.CssClass = "label";

            Label lblHeader = new Label();
            lblHeader.ID = "uxLabel_OthersToNotifyReps_Header";
            lblHeader.Text = "Name";
            lblHeader.Font.Underline = true;
            lblHeader.CssClass = "content";

            collection.Add(lblOthersToNotifysHeader);
            collection.Add(lblHeader);

            foreach (SupportRepresentative otn in othersToNotifyReps)
            {
                linebreaker = new HtmlGenericControl();
                linebreaker.InnerHtml = "<br>";
                collection.Add(linebreaker);

                string lblSpacerID = "lblOthersToNotifyRepsSpacer_" + otn.Identifier.ToString();
                string lblValueID = "uxLabel_OthersToNotifyReps_" + otn.Identifier.ToString();

                lblOthersToNotifysHeader = new Label();
                lblOthersToNotifysHeader.ID = lblSpacerID;
                lblOthersToNotifysHeader.AssociatedControlID = lblValueID;
                lblOthersToNotifysHeader.Text = "&nbsp;";
                lblOthersToNotifysHeader.CssClass = "label";

                lblHeader = new Label();
                lblHeader.ID = lblValueID;
                lblHeader.Text = otn.DisplayName;
                lblHeader.CssClass = "content";

                if (lblHeader.Text != string.Empty)
                {
                    collection.Add(lblOthersToNotifysHeader);
                    collection.Add(lblHeader);
                }
            }

            linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            return;
        }

        /// <summary>
        /// Each row pairs the representative's display name with the skill's level label. IDs come
        /// from the skill identifier, and a skill missing either text gets no labels.
        /// </summary>
        private void RenderSkills(SkillCollection skills, ControlCollection collection)
        {
            HtmlGenericControl linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            Label lblSkillsHeader = new Label();
            lblSkillsHeader.ID = "lblSkills";
            lblSkillsHeader.AssociatedControlID = "lblSkillsHeader";
            lblSkillsHeader.Text = "Skills:";
            lblSkillsHeader.CssClass = "label";

            Label lblHeader1 = new Label();
            lblHeader1.ID = "lblSkillsHeader";
            lblHeader1.AssociatedControlID = "uxLabel_Skills_Header";
            lblHeader1.Text = "Support Rep";
            lblHeader1.Font.Underline = true;
            lblHeader1.CssClass = "column1";

            Label lblHeader2 = new Label();
            lblHeader2.ID = "uxLabel_Skills_Header";
            lblHeader2.Text = "Skill Level";
            lblHeader2.Font.Underline = true;
            lblHeader2.CssClass = "column2";

            collection.Add(lblSkillsHeader);
            collection.Add(lblHeader1);
            collection.Add(lblHeader2);

            foreach (Skill skill in skills)
            {
                linebreaker = new HtmlGenericControl();
                linebreaker.InnerHtml = "<br>";
                collection.Add(linebreaker);

                string lblSpacerID = "lblSkillsSpacer_" + skill.Identifier.ToString();
                string lblNameID = "lblSkills_" + skill.Identifier.ToString();
                string lblValueID = "uxLabel_Skills_" + skill.Identifier.ToString();

                lblSkillsHeader = new Label();
                lblSkillsHeader.ID = lblSpacerID;
                lblSkillsHeader.AssociatedControlID = lblNameID;
                lblSkillsHeader.Text = "&nbsp;";
                lblSkillsHeader.CssClass = "label";

                lblHeader1 = new Label();
                lblHeader1.ID = lblNameID;
                lblHeader1.AssociatedControlID = lblValueID;
                lblHeader1.Text = skill.SupportRepresentative.DisplayName;
                lblHeader1.CssClass = "column1";

                lblHeader2 = new Label();
                lblHeader2.ID = lblValueID;
                lblHeader2.Text = skill.LevelLabel;
                lblHeader2.CssClass = "column2";

                if (lblHeader2.Text != string.Empty && lblHeader1.Text != string.Empty)
                {
                    collection.Add(lblSkillsHeader);
                    collection.Add(lblHeader1);
                    collection.Add(lblHeader2);
                }
            }

            linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            return;
        }

        /// <summary>
        /// Each row pairs the group name with its type label, keyed by group identifier. A group
        /// missing either text gets only a line break.
        /// </summary>
        private void RenderGroups(GroupCollection groups, ControlCollection collection)
        {
            HtmlGenericControl linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            Label lblGroupsHeader = new Label();
            lblGroupsHeader.ID = "lblGroups";
            lblGroupsHeader.AssociatedControlID = "lblGroupsHeader";
            lblGroupsHeader.Text = "Groups:";
            lblGroupsHeader.CssClass = "label";

            Label lblHeader1 = new Label();
            lblHeader1.ID = "lblGroupsHeader";
            lblHeader1.AssociatedControlID = "uxLabel_Groups_Header";
            lblHeader1.Text = "Name";
            lblHeader1.Font.Underline = true;
            lblHeader1.CssClass = "column1";

            Label lblHeader2 = new Label();
            lblHeader2.ID = "uxLabel_Groups_Header";
            lblHeader2.Text = "Type";
            lblHeader2.Font.Underline = true;
            lblHeader2.CssClass = "column2";

            collection.Add(lblGroupsHeader);
            collection.Add(lblHeader1);
            collection.Add(lblHeader2);

            foreach (Group group in groups)
            {
                linebreaker = new HtmlGenericControl();
                linebreaker.InnerHtml = "<br>";
                collection.Add(linebreaker);

                string lblSpacerID = "lblGroupsSpacer_" + group.Identifier.ToString();
                string lblNameID = "lblGroups_" + group.Identifier.ToString();
                string lblValueID = "uxLabel_Groups_" + group.Identifier.ToString();

                lblGroupsHeader = new Label();
                lblGroupsHeader.ID = lblSpacerID;
                lblGroupsHeader.AssociatedControlID = lblNameID;
                lblGroupsHeader.Text = "&nbsp;";
                lblGroupsHeader.CssClass = "label";

                lblHeader1 = new Label();
                lblHeader1.ID = lblNameID;
                lblHeader1.AssociatedControlID = lblValueID;
                lblHeader1.Text = group.Name;
                lblHeader1.CssClass = "column1";

                lblHeader2 = new Label();
                lblHeader2.ID = lblValueID;
                lblHeader2.Text = group.GroupTypeLabel;
                lblHeader2.CssClass = "column2";

                if (lblHeader2.Text != string.Empty && lblHeader1.Text != string.Empty)
                {
                    collection.Add(lblGroupsHeader);
                    collection.Add(lblHeader1);
                    collection.Add(lblHeader2);
                }
            }

            linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            return;
        }

        /// <summary>
        /// A single-column list of template titles, keyed by template identifier. The column header
        /// has no associated control, and templates with an empty title get no labels.
        /// </summary>
        private void RenderAssociatedCorrespondenceTemplates(CorrespondenceTemplateCollection templates, ControlCollection collection)
        {
            HtmlGenericControl linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            Label lblAssociatedHeader = new Label();
            lblAssociatedHeader.ID = "lblAssociatedTemplates";
            lblAssociatedHeader.AssociatedControlID = "lblAssociatedTemplatesHeader";
            lblAssociatedHeader.Text = "Correspondence Templates:";
            lblAssociatedHeader.CssClass = "label";

            Label lblHeader = new Label();
            lblHeader.ID = "lblAssociatedTemplatesHeader";
            lblHeader.Text = "Name";
            lblHeader.Font.Underline = true;
            lblHeader.CssClass = "column1";

            collection.Add(lblAssociatedHeader);
            collection.Add(lblHeader);

            foreach (CorrespondenceTemplate template in templates)
            {
                linebreaker = new HtmlGenericControl();
                linebreaker.InnerHtml = "<br>";
                collection.Add(linebreaker);

                string lblSpacerID = "lblAssociatedTemplatesSpacer_" + template.Identifier.ToString();
                string lblNameID = "lblAssociatedTemplates_" + template.Identifier.ToString();

                lblAssociatedHeader = new Label();
                lblAssociatedHeader.ID = lblSpacerID;
                lblAssociatedHeader.AssociatedControlID = lblNameID;
                lblAssociatedHeader.Text = "&nbsp;";
                lblAssociatedHeader.CssClass = "label";

                lblHeader = new Label();
                lblHeader.ID = lblNameID;
                lblHeader.Text = template.Title;
                lblHeader.CssClass = "column1";

                if (lblHeader.Text != string.Empty)
                {
                    collection.Add(lblAssociatedHeader);
                    collection.Add(lblHeader);
                }
            }

            linebreaker = new HtmlGenericControl();
            linebreaker.InnerHtml = "<br>";
            collection.Add(linebreaker);

            return;
        }

        /// <summary>
        /// Because it is static, it reaches the page through destNode.Page and publishes exceptions
        /// itself. It moves the node in the tree first. Then, in one transaction, it saves the
        /// moved category's new parent, level and HasChildren, updates HasChildren on the new and
        /// old parents, and saves the level of every descendant. On a duplicate name or a depth
        /// failure, the transaction is rolled back and the node goes back as the last child of its
        /// old parent.
        /// </summary>
        static private void PerformDragAndDrop(RadTreeViewDropPosition dropPosition, RadTreeNode sourceNode, RadTreeNode destNode)
        {
            //If they tried to drop a node in on itself, don't do anything
            if (sourceNode.Equals(destNode) || sourceNode.IsAncestorOf(destNode)) return;

            //If the destination node is a root node, and I tried to put it above or below the root node, cancel
            if (destNode.Level == 0)
            {
                // A sibling drop beside the root would create a second top-level node, so at level
                // 0 only Over goes ahead.
                if (dropPosition == RadTreeViewDropPosition.Above || dropPosition == RadTreeViewDropPosition.Below)
                {
                    return;
                }
            }

            //Remove the node from its original location
            var sourceNodeParent = (RadTreeNode)sourceNode.Owner;
            // Owner is cast to RadTreeNode, so the source must sit under another node. The
            // synthetic root ensures this for every category node.
            sourceNodeParent.Nodes.Remove(sourceNode);

            Category newParentCategory = null;
            Category oldParentNodeCategory = null;

            //Drop the node at its new desired location
            switch(dropPosition)
            {
                case RadTreeViewDropPosition.Over:
                    if (!sourceNode.IsAncestorOf(destNode))
                        destNode.Nodes.Add(sourceNode);
                    break;
                case RadTreeViewDropPosition.Above:
                    // InsertBefore and InsertAfter make the source a sibling of destNode, so its
                    // new parent is destNode's parent.
                    destNode.InsertBefore(sourceNode);
                    break;
                case RadTreeViewDropPosition.Below:
                    destNode.InsertAfter(sourceNode);
                    break;
            }

            //Grab the node that is being dragged from the database and alter its values accordingly, save it
            Category cat = CategoryService.Get(int.Parse(sourceNode.Value), new CategoryLoadSpan(true));           

            // Uses the same tree-to-entity mapping as the edit handler, read from the node's new
            // position.
            cat.Parent = sourceNode.ParentNode.Level > 0 ? new Category(int.Parse(sourceNode.ParentNode.Value)) : null;
            cat.Level = sourceNode.Level;
            cat.HasChildren = sourceNode.Nodes.Count > 0 ? true : false;

            try
            {
                // The tree has already changed before the transaction starts. A rollback affects
                // only the store, so the catch blocks undo the tree move themselves.
                TransactionManager.BeginTransaction();
                CategoryService.Save(cat);

                //The newly added node's parent must be saved to update the 'HasChildren' attribute
                if (destNode.Value != null && destNode.Value != "-1")
                {
                    newParentCategory = CategoryService.Get(int.Parse(destNode.Value), new CategoryLoadSpan(true));
                    newParentCategory.HasChildren = (destNode.Nodes.Count > 0) ? true : false;
                    CategoryService.Save(newParentCategory);
                }

                //The old parent must also be saved because its 'HasChildren' attribute must be updated
                if (sourceNodeParent.Value != null && sourceNodeParent.Value != "-1")
                {
                    oldParentNodeCategory = CategoryService.Get(int.Parse(sourceNodeParent.Value), new CategoryLoadSpan(true));
                    oldParentNodeCategory.HasChildren = (sourceNodeParent.Nodes.Count > 0) ? true : false;
                    CategoryService.Save(oldParentNodeCategory);
                }

                // Descendant levels shift with the move, so each one is reloaded and saved with
                // its new tree level. For example, moving a level-3 node up to level 2 takes its
                // level-4 children to level 3.
                foreach (RadTreeNode childSourceNode in sourceNode.Nodes)
                {
                    UpdateChildrenCategoryLevels(childSourceNode);
                }
                
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (DuplicateEntryException ex)
            {
                ExceptionManager.Publish(ex); //Manually publish the exception since this function is static
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback(ex);
                ScriptManager.RegisterStartupScript(destNode.Page, destNode.Page.GetType(), "resizeSkills", "alert('A category entry already exists at this level with the same name.');", true);
                // Restores the tree by appending the node to its old parent's children, which can
                // put it after siblings it used to come before.
                destNode.Nodes.Remove(sourceNode);
                sourceNodeParent.Nodes.Add(sourceNode);
                SysConfig.Global.ClearCategoryCache();
                return;
            }
            catch (CategoryConstraintException ex)
            {
                ExceptionManager.Publish(ex); //Manually publish the exception since this function is static
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback(ex);
                ScriptManager.RegisterStartupScript(destNode.Page, destNode.Page.GetType(), "resizeSkills", "alert('You have exceeded the maximum number of configured category levels.');", true);
                destNode.Nodes.Remove(sourceNode);
                sourceNodeParent.Nodes.Add(sourceNode);
                SysConfig.Global.ClearCategoryCache();
                return;
            }
            finally
            {
                // Rolls back whenever TransactionManager still reports an open transaction. That
                // includes an exception other than the two handled above, which then keeps
                // propagating.
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback();
            }

            SysConfig.Global.ClearCategoryCache();
        }

        /// <summary>
        /// Saves each node's current tree level to its category, parent before children. It runs
        /// inside the caller's transaction, and any failure throws back to the caller.
        /// </summary>
        static private void UpdateChildrenCategoryLevels(RadTreeNode childNode)
        {
            //Grab the child node from the database and update its level
            Category cat = CategoryService.Get(int.Parse(childNode.Value), new CategoryLoadSpan(true));

            cat.Level = childNode.Level;

            CategoryService.Save(cat);

            //Repeat for all children
            foreach (RadTreeNode sourceNode in childNode.Nodes)
            {
                UpdateChildrenCategoryLevels(sourceNode);
            }
        }

        /// <summary>
        /// With exactly one node selected, the new category goes under it, provided that node's
        /// level is below the configured depth. With no selection or several, it goes under the
        /// root. The category is saved before its node is built.
        /// </summary>
        protected void uxLinkButton_Add_Click(object o, EventArgs e)
        {
            if (uxTreeView_Categories.SelectedNodes.Count == 1)
            {
                // The comparison uses the selected node's level, not the new one's. With a depth
                // of 4, a level-3 node may receive a child at level 4, while a level-4 node is
                // refused.
                if (uxTreeView_Categories.SelectedNode.Level < SysConfig.Incident.Categories.Depth)
                {
                    RadTreeNode newNode;
                    RadTreeNode parentNode = uxTreeView_Categories.SelectedNode;
                    // Parsed before the root check. The root's "-1" parses, and only afterwards is
                    // it treated as having no parent.
                    int parentNodeID = int.Parse(parentNode.Value);
                    Category parentNodeCategory = null;

                    //Create a new category with some default values, register and save it
                    Category newCategory = new Category();
                    newCategory.Guid = Guid.NewGuid();
                    newCategory.Entry = "New Category";

                    if (parentNode.Value == null || parentNode.Value == "-1")
                        newCategory.Parent = null;
                    else
                    {
                        // The parent is loaded so its HasChildren can be set once the child is
                        // saved. The new category refers to it through a fresh Category that holds
                        // only the identifier.
                        parentNodeCategory = CategoryService.Get(parentNodeID, new CategoryLoadSpan(true));
                        newCategory.Parent = new Category(parentNodeID);
                    }

                    try
                    {
                        // The parent's HasChildren is saved only after the child save succeeds.
                        // Either failure registers an alert and returns before any node is
                        // created, so the tree never shows a category that was not saved.
                        CategoryService.Save(newCategory);

                        if (parentNodeCategory != null)
                        {
                            parentNodeCategory.HasChildren = true;
                            CategoryService.Save(parentNodeCategory);
                        }

                        ResetCategoryCache();
                    }
                    catch (DuplicateEntryException ex)
                    {
                        ScriptManager.RegisterStartupScript(Page, GetType(), "duplicateEntryException", "alert('A category entry already exists at this level with the same name.');", true);
                        ResetCategoryCache();
                        return;
                    }
                    catch (CategoryConstraintException ex)
                    {
                        ScriptManager.RegisterStartupScript(Page, GetType(), "resizeSkills", "alert('You have exceeded the maximum number of configured category levels.');", true);
                        ResetCategoryCache();
                        return;
                    }


                    //Create a new node to be added under the parent node
                    newNode = new RadTreeNode("New Category");

                   //Assign the new node a value, and an appropriate context menu
                    newNode.ContextMenuID = "nodeContextMenu";

                    //Add the new node to the tree as a child node of the currently selected node
                    parentNode.Nodes.Add(newNode);
                    parentNode.Expanded = true;
                    //Assign the new node our newly created category ID as its value
                    newNode.Value = newCategory.Identifier.ToString();

                    //Reselect the node that was/will be selected and scroll our tree back up to the parent
                    newNode.TreeView.ClearSelectedNodes();
                    // The loop reuses newNode as a cursor climbing to the root. Afterwards it no
                    // longer refers to the added node.
                    newNode.Selected = true;
                    while (newNode.ParentNode != null)
                    {
                        //Go through each node and expand it, this way, we will always be able to see
                        //where our new node is being added
                        newNode = newNode.ParentNode;
                        newNode.Expanded = true;
                    }

                    // The new node is now selected, so Edit, Copy and Delete are shown. Paste is
                    // shown only when a copy source identifier is present in the hidden field.
                    uxLinkButton_Edit.Style[HtmlTextWriterStyle.Display] = "inline";
                    uxLinkButton_Copy.Style[HtmlTextWriterStyle.Display] = "inline";
                    if (string.IsNullOrEmpty(uxHidden_CopyNodeID.Value) == true)
                        uxLinkButton_Paste.Style[HtmlTextWriterStyle.Display] = "none";
                    else
                        uxLinkButton_Paste.Style[HtmlTextWriterStyle.Display] = "inline";
                    uxLinkButton_Delete.Style[HtmlTextWriterStyle.Display] = "inline";
                }
                else
                {
                    // When the depth limit is reached, the selection is cleared, the ancestors are
                    // expanded, and an alert explains why nothing was added.
                    RadTreeNode parentNode = uxTreeView_Categories.SelectedNode;
                    uxTreeView_Categories.ClearSelectedNodes();
                    while (parentNode.ParentNode != null)
                    {
                        parentNode = parentNode.ParentNode;
                        parentNode.Expanded = true;
                    }
                    ScriptManager.RegisterStartupScript(Page, GetType(), "resizeSkills", "alert('You have exceeded the maximum number of configured category levels.');", true);
                    return;
                }
            }
            else //User has not selected one item or more (A root node is still an item). Treat it as if they had the root node selected
            {
                //Create a new category with some default values, register and save it
                Category newCategory = new Category();
                newCategory.Guid = Guid.NewGuid();
                newCategory.Entry = "New Category";
                // A null parent makes this a top-level category. Its node is placed under the
                // synthetic root, found by its "-1" value.
                newCategory.Parent = null;

                try
                {
                    CategoryService.Save(newCategory);
                    ResetCategoryCache();
                }
                catch (DuplicateEntryException ex)
                {
                    ScriptManager.RegisterStartupScript(Page, GetType(), "duplicateEntryException", "alert('A category entry already exists at this level with the same name.');", true);
                    ResetCategoryCache();
                    return;
                }
                catch (CategoryConstraintException ex)
                {
                    ScriptManager.RegisterStartupScript(Page, GetType(), "resizeSkills", "alert('You have exceeded the maximum number of configured category levels.');", true);
                    ResetCategoryCache();
                    return;
                }

                //Get the treeview reference to the root node
                RadTreeNode parentNode = uxTreeView_Categories.FindNodeByValue("-1");

                //Create a new node to be added under the parent node
                RadTreeNode newNode = new RadTreeNode("New Category");

                //Assign the new node a value, and an appropriate context menu
                newNode.ContextMenuID = "nodeContextMenu";

                //Add the new node to the tree as a child node of the currently selected node
                parentNode.Nodes.Add(newNode);
                parentNode.Expanded = true;

                //Assign the new node our newly created category ID as its value
                newNode.Value = newCategory.Identifier.ToString();

                //Reselect the node that was/will be selected and scroll our tree back up to the parent
                newNode.TreeView.ClearSelectedNodes();
                newNode.Selected = true;
                while (newNode.ParentNode != null)
                {
                    //Go through each node and expand it, this way, we will always be able to see
                    //where our new node is being added
                    newNode = newNode.ParentNode;
                    newNode.Expanded = true;
                }

                uxLinkButton_Edit.Style[HtmlTextWriterStyle.Display] = "inline";
                uxLinkButton_Copy.Style[HtmlTextWriterStyle.Display] = "inline";
                if (string.IsNullOrEmpty(uxHidden_CopyNodeID.Value) == true)
                    uxLinkButton_Paste.Style[HtmlTextWriterStyle.Display] = "none";
                else
                    uxLinkButton_Paste.Style[HtmlTextWriterStyle.Display] = "inline";
                uxLinkButton_Delete.Style[HtmlTextWriterStyle.Display] = "inline";
            }
        }

        /// <summary>
        /// Deletes each selected category through CategoryService, expands the node's ancestors and
        /// removes the node, then clears the cache once. If a selected category cannot be loaded,
        /// the method returns at once, without handling the rest of the selection or clearing the
        /// cache.
        /// </summary>
        protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
        {
            //Go through the selected items, delete the category based upon its value, remove its current contextmenuid
            //and remove it from the tree
            foreach (RadTreeNode selectedNode in uxTreeView_Categories.SelectedNodes)
            {
                // Level 0 is the synthetic root, which has no category to delete.
                if (selectedNode != null && selectedNode.Level != 0)
                {
                    int i = int.Parse(selectedNode.Value);
                    CategoryLoadSpan loadSpan = new CategoryLoadSpan(true);
                    loadSpan.Parent.HasChildren.Load = true;
                    Category cat = CategoryService.Get(i, loadSpan);

                    if (cat == null) return; // if your category does not exist, you should not be able to delete it.

                    // The node is removed only after Delete returns. If Delete throws, the node
                    // stays and the loop ends.
                    CategoryService.Delete(cat);

                    RadTreeNode parent = null;
                    if (selectedNode.ParentNode != null)
                    {
                        parent = selectedNode.ParentNode;
                    }
                    while (parent != null)
                    {
                        //Go through each node and expand it, this way, we will always be able to see
                        //where our new node is deleting
                        parent.Expanded = true;
                        parent = parent.ParentNode;
                    }
                    selectedNode.Remove();
                }
            }
            ResetCategoryCache();
        }

        /// <summary>
        /// Runs the whole copy in one transaction. With a single node selected, the copied
        /// category's depth plus the target's level must be below the configured depth. For
        /// example, a source two levels deep pasted under a level-1 node gives 3, which passes only
        /// when the depth is at least 4. A paste onto the root goes through PasteCategoryToRoot;
        /// any other target goes through PasteCategory.
        /// </summary>
        protected void uxLinkButton_Paste_Click(object o, EventArgs e)
        {
            try
            {
                TransactionManager.BeginTransaction();
                //If user has exactly one entry selected in the tree view (can only copy one node at a time)
                if (uxTreeView_Categories.SelectedNodes.Count == 1)
                {
                    RadTreeNode selectedNode = uxTreeView_Categories.SelectedNode;
                    // When exactly one node is selected, the hidden field must hold an integer
                    // category identifier.
                    int copyNodeID = int.Parse(uxHidden_CopyNodeID.Value);

                    //Get our copied node, figure out what our node pasted to will be, and figure out whether or not
                    //we are doing a root node paste or a regular copy
                    Category copyNode = CategoryService.Get(copyNodeID, new CategoryLoadSpan(true));
                    if (selectedNode.Level < 1)
                    {
                        // The root is at level 0, so this check comes down to the source's own
                        // depth being below the configured depth.
                        if ((GetCategoryDepth(copyNode) + uxTreeView_Categories.SelectedNode.Level) < SysConfig.Incident.Categories.Depth)
                        {
                            PasteCategoryToRoot(copyNode);
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(Page, GetType(), "resizeSkills", "alert('You have exceeded the maximum number of configured category levels.');", true);
                        }
                    }
                    else
                    {
                        if ((GetCategoryDepth(copyNode) + uxTreeView_Categories.SelectedNode.Level) < SysConfig.Incident.Categories.Depth)
                        {
                            // The target category is reloaded with a full load span, so
                            // PasteCategory can read its Level and use it as the copy's parent.
                            PasteCategory(copyNode, CategoryService.Get(int.Parse(selectedNode.Value), new CategoryLoadSpan(true)), selectedNode);
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(Page, GetType(), "resizeSkills", "alert('You have exceeded the maximum number of configured category levels.');", true);
                        }
                    }
                }

                // The commit runs even when nothing was pasted, for example with several nodes
                // selected or a refused depth.
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (DuplicateEntryException ex)
            {
                // Exceptions rethrown by the paste methods end up here, after those methods have
                // already removed any nodes they added.
                ExceptionManager.Publish(ex); 
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback(ex);
                ScriptManager.RegisterStartupScript(Page, GetType(), "resizeSkills", "alert('A category entry already exists at this level with the same name.');", true);
                SysConfig.Global.ClearCategoryCache();
                return;
            }
            catch (CategoryConstraintException ex)
            {
                ExceptionManager.Publish(ex); 
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback(ex);
                ScriptManager.RegisterStartupScript(Page, GetType(), "resizeSkills", "alert('You have exceeded the maximum number of configured category levels.');", true);
                SysConfig.Global.ClearCategoryCache();
                return;
            }
            finally
            {
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback();
            }
            SysConfig.Global.ClearCategoryCache();
        }

        /// <summary>
        /// Clears customer access on the selected category and, recursively, on all its descendants
        /// in the store. It then removes the (EUD) marker and switches the menu on that node and on
        /// every descendant node in the tree, and deselects it. Ancestors keep their access.
        /// </summary>
        protected void uxLinkButton_RemoveEUDAccess_Click(object sender, EventArgs e)
        {
            if (uxTreeView_Categories.SelectedNodes.Count == 1)
            {
                Category category = CategoryService.Get(int.Parse(uxTreeView_Categories.SelectedNode.Value), new CategoryLoadSpan(true));
                category.AvailableToCustomers = false;
                CategoryService.Save(category);
                RemoveEudAccessFromChildrenCategories(category);
                SysConfig.Global.ClearCategoryCache();
                // The cache is cleared between the store changes and the node changes; the node
                // updates read only the tree.
                ChangeEUDAccessForChildrenNodes(uxTreeView_Categories.SelectedNode, false);
                uxLabel_AvailableToEUD.Text = "No";
                uxTreeView_Categories.SelectedNode.Selected = false;
            }
        }

        /// <summary>
        /// Marks the selected category and every ancestor as available, first in the store and then
        /// on the nodes. Descendants are left as they are.
        /// </summary>
        protected void uxLinkButton_AddEUDAccess_Click(object sender, EventArgs e)
        {         
            if (uxTreeView_Categories.SelectedNodes.Count == 1)
            {
                Category category = CategoryService.Get(int.Parse(uxTreeView_Categories.SelectedNode.Value), new CategoryLoadSpan(true));
                category.AvailableToCustomers = true;
                CategoryService.Save(category);
                AddEudAccessToParentCategories(category);
                ChangeEUDAccessForParentNodes(uxTreeView_Categories.SelectedNode);
                SysConfig.Global.ClearCategoryCache();
                uxLabel_AvailableToEUD.Text = "Yes";
                uxTreeView_Categories.SelectedNode.Selected = false;
            }
        }

        /// <summary>
        /// Does both: the category, its ancestors and all its descendants are marked available, in
        /// the store and in the tree.
        /// </summary>
        protected void uxLinkButton_AddEUDAccessRecursive_Click(object sender, EventArgs e)
        {            
            if (uxTreeView_Categories.SelectedNodes.Count == 1)
            {
                //Save the selectedNode's category
                Category category = CategoryService.Get(int.Parse(uxTreeView_Categories.SelectedNode.Value), new CategoryLoadSpan(true));
                category.AvailableToCustomers = true;
                CategoryService.Save(category);
                //Set eudAccess for all parent categories
                AddEudAccessToParentCategories(category);
                ChangeEUDAccessForParentNodes(uxTreeView_Categories.SelectedNode);
                //Set eudAccess for all children categories
                AddEudAccessToChildrenCategories(category);
                ChangeEUDAccessForChildrenNodes(uxTreeView_Categories.SelectedNode, true);
                SysConfig.Global.ClearCategoryCache();
                uxLabel_AvailableToEUD.Text = "Yes";
                uxTreeView_Categories.SelectedNode.Selected = false;
            }
        }

        /// <summary>
        /// Climbs the hierarchy by reloading each parent with a full load span and saving it as
        /// available. The Parent load flag is raised before each test, so Parent is filled when it
        /// is checked. The loop stops at the first category whose Parent reports IsNew.
        /// </summary>
        private void AddEudAccessToParentCategories(Category currentCategory)
        {
            currentCategory.LoadSpan.Parent.Load = true;
            while (!currentCategory.Parent.IsNew)
            {
                currentCategory = CategoryService.Get(currentCategory.Parent.Identifier, new CategoryLoadSpan(true));
                currentCategory.AvailableToCustomers = true;
                CategoryService.Save(currentCategory);
                currentCategory.LoadSpan.Parent.Load = true;
            }
        }

        /// <summary>
        /// Depth-first: each child is saved as available before its own children are visited.
        /// </summary>
        private void AddEudAccessToChildrenCategories(Category currentCategory)
        {
            foreach (Category category in currentCategory.Children)
            {
                category.AvailableToCustomers = true;
                CategoryService.Save(category);
                AddEudAccessToChildrenCategories(category);
            }
        }   

        /// <summary>
        /// Depth-first: each child is saved without customer access before its own children are
        /// visited.
        /// </summary>
        private void RemoveEudAccessFromChildrenCategories(Category currentCategory)
        {
            foreach (Category category in currentCategory.Children)
            {
                category.AvailableToCustomers = false;
                CategoryService.Save(category);
                RemoveEudAccessFromChildrenCategories(category);
            }
        }

        /// <summary>
        /// Changes only nodes currently in the tree. Descendants still behind an unexpanded
        /// callback placeholder are changed in the store but not here, and they are built from the
        /// store when they are expanded.
        /// </summary>
        private void ChangeEUDAccessForChildrenNodes(RadTreeNode node, bool giveAccess)
        {
            ChangeNodeEudAccess(node, giveAccess); //Current node on menu
            foreach (RadTreeNode childrenNode in node.Nodes)
            {
                ChangeEUDAccessForChildrenNodes(childrenNode, giveAccess);
            }
        }

        /// <summary>
        /// Marks the node and each ancestor, stopping at the synthetic root so the root never gets
        /// the marker.
        /// </summary>
        private void ChangeEUDAccessForParentNodes(RadTreeNode node)
        {
            while (node != null && node.Value != "-1")
            {
                ChangeNodeEudAccess(node, true); 
                node = node.ParentNode;
            }
        }

        /// <summary>
        /// The marker test means repeating the change has no further effect. Granting access to a
        /// node that already shows (EUD) changes nothing, not even its menu. Removing access from a
        /// node without the marker also changes nothing. Removal deletes exactly the string that
        /// granting appends, so the two must stay identical.
        /// </summary>
        private static void ChangeNodeEudAccess(RadTreeNode node, bool giveAccess)
        {
            //Set this category to be Available to Customers
            if (giveAccess)
            {
                //Change the Text on Tree Node
                if (node.Text.Contains("<i>(EUD)</i>")==false) //make sure tag is not duplicated
                {
                    node.Text += "  <font size=\"1\"><i>(EUD)</i></font>";

                    //Change the Context Menu
                    node.ContextMenuID = "nodeWithEudAccessContextMenu";
                }
            }
            else
            {
                //Change the Text on Tree Node
                if (node.Text.Contains("<i>(EUD)</i>"))
                {
                    node.Text = node.Text.Replace("  <font size=\"1\"><i>(EUD)</i></font>", "");

                    //Change the Context Menu
                    node.ContextMenuID = "nodeWithoutEudAccessContextMenu";
                }
            }
        }

        /// <summary>
        /// Counts the levels below the category: 0 for a leaf, 1 when all its children are leaves,
        /// and so on. For example, a category with a child that has its own child returns 2.
        /// </summary>
        protected int GetCategoryDepth(Category category)
        {
            if (category.HasChildren == false)
                return 0;
            category.LoadSpan.Children.Load = true;
            return 1 + GetCategoryMaxDepthCollection(category.Children);
        }

        /// <summary>
        /// Returns the greatest depth among the collection's categories, counting each as 0 for a
        /// leaf or 1 plus its children's maximum. An empty collection returns 0. The load flags are
        /// raised on each category before HasChildren and Children are read.
        /// </summary>
        protected int GetCategoryMaxDepthCollection(CategoryCollection categoryCollection)
        {
            int currentLoadedDepth = 0;
            int maxLoadedDepth = 0;
            foreach (Category category in categoryCollection)
            {
                category.LoadSpan.HasChildren.Load = true;
                category.LoadSpan.Children.Load = true;
                if (category.HasChildren == false)
                {
                    currentLoadedDepth = 0;
                }
                else
                {
                    currentLoadedDepth = 1 + GetCategoryMaxDepthCollection(category.Children);
                }
                if (currentLoadedDepth > maxLoadedDepth)
                {
                    maxLoadedDepth = currentLoadedDepth;
                }
            }
            return maxLoadedDepth;
        }
    }
}

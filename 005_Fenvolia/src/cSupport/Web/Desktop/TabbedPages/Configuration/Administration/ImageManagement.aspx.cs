/*
 * Code-behind for an admin page that shows stored images and folders as a Telerik tree and lets
 * the user rename, move and delete them, with a details pane beside the tree. On the first
 * request, Page_Load builds the context menus and the tree, starting from the item named by the
 * "identifier" query string, or from item 1, the root. Every other handler runs on postback and
 * works on the node the tree reports as selected. Each handler first writes its change through
 * ImageDataService and only then changes the tree, so a failed save leaves the tree as it was.
 * After any change to the selection, uxTreeView_ImageDirectories_NodeClick is called to rebuild
 * the details pane.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration
{
    public partial class ImageManagement : Fenvolia.cSupport.Web.UI.PageBase
    {
        /// <summary>
        /// Lazily filled cache for InitailImageDataNode, so the query string is parsed at most once
        /// per request.
        /// </summary>
        ImageData _initalImageDataNode = null;
        /// <summary>
        /// The item the page opens on: the value of the "identifier" query string, or 1 (the root)
        /// when that value is missing or empty. A value that is not a whole number makes
        /// Int32.Parse throw. The ImageData is built from the identifier alone, with nothing else
        /// loaded.
        /// </summary>
        public ImageData InitailImageDataNode
        {
            get
            {
                if (_initalImageDataNode == null)
                {
                    if (!String.IsNullOrEmpty(Request.QueryString["identifier"]))
                    {
                        _initalImageDataNode = new ImageData(Int32.Parse(Request.QueryString["identifier"]));
                    }
                    else
                    {
                        _initalImageDataNode = new ImageData(1);
                    }
                }
                return _initalImageDataNode;
            }
        }

        /// <summary>
        /// The tree and its menus are built only on the first, non-async request. On postbacks the
        /// tree control carries its nodes over, and the event handlers work on those nodes.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack && !Page.IsAsync)
            {
                InitializeContextMenu();
                LoadTreeView();
            }
        }
        /// <summary>
        /// Builds the whole tree under a fixed root whose value is "1". The root's children are
        /// fetched sorted by Name. Folders are added first and images second, so within each folder
        /// the subfolders come before the images, and each group is in name order. Subfolders
        /// recurse through AddTreeNode, so every level of folders, with its images, is loaded.
        /// </summary>
        private void LoadTreeView()
        {
            RadTreeNode rootNode = new RadTreeNode("Images");
            rootNode.Value = "1";
            rootNode.AllowEdit = false;
            rootNode.AllowDrag = false;
            rootNode.AllowDrop = true;
            rootNode.ImageUrl = "~/Desktop/Images/folder.gif";
            rootNode.ContextMenuID = "rootContextMenu";
            // Identifier 1 is the root folder, so the root starts expanded and selected when no
            // other item was requested, or (below) when the item requested is no folder of the tree.
            if (InitailImageDataNode.Identifier == 1)
            {
                rootNode.Expanded = true;
                rootNode.Selected = true;
            }
            uxTreeView_ImageDirectories.Nodes.Add(rootNode);

            //Load the first level directories first and the one level of there children.

            ImageDataLoadSpan idls = new ImageDataLoadSpan(); ;

            idls.IsDirectory.Load = true;
            idls.Name.Load = true;

            EntityQuery eq = new EntityQuery();
            eq.SortExpression = "Name";
            eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Parent.Identifier", EntityQuery.SearchFilterCondition.Is, 1));

            ImageDataCollection images = Fenvolia.cSupport.Services.ImageDataCollectionService.Get(eq, idls);

            foreach (ImageData image in images)
            {
                if (image.IsDirectory)
                {
                    AddTreeNode(image, rootNode, true);
                }
            }

            foreach (ImageData image in images)
            {
                if (!image.IsDirectory)
                {
                    AddTreeNode(image, rootNode, false);
                }
            }

            // Nothing is selected here when the requested identifier matched no folder, for
            // example when it was an image. In that case the root is selected, because NodeClick
            // reads SelectedNode and needs a node.
            if (uxTreeView_ImageDirectories.SelectedNode == null)
                rootNode.Selected = true;

            //Make sure everything is properly bound.
            uxTreeView_ImageDirectories_NodeClick(this, null);
        }
        /// <summary>
        /// Adds one item under parentNode and, for a folder when recursive is true, every item
        /// beneath it. Folders get the directory menu and accept drops. Images get the image menu
        /// and accept no drops. Each node's Value holds the item's identifier, which every handler
        /// parses back with Int32.Parse.
        /// </summary>
        private void AddTreeNode(ImageData imageData, RadTreeNode parentNode, bool recursive)
        {
            RadTreeNode node = new RadTreeNode(imageData.Name, imageData.Identifier.ToString());
            node.AllowEdit = true;
            node.AllowDrag = true;

            RadTreeNode tempNode;
            if (imageData.IsDirectory)
            {
                node.AllowDrop = true;
                node.ContextMenuID = "directoryContextMenu";
                node.ImageUrl = "~/Desktop/Images/folder.gif";
                node.Value = imageData.Identifier.ToString();
                node.Category = "directory";
                // When this folder is the requested item, it is selected and expanded. Then every
                // ancestor up to the root is expanded so the folder is visible when the page
                // opens.
                if (imageData == InitailImageDataNode)
                {
                    node.Selected = true;
                    node.Expanded = true;
                    for (tempNode = parentNode; tempNode != null; tempNode = tempNode.ParentNode)
                        tempNode.Expanded = true;
                }
            }
            else
            {
                node.AllowDrop = false;
                node.ContextMenuID = "imageContextMenu";
                node.ImageUrl = "~/Desktop/Images/Image.gif";
                node.Value = imageData.Identifier.ToString();
                node.Category = "image";
            }

            // The node is attached before its children are loaded. This lets the ancestor walk
            // above reach the root through ParentNode for any folder deeper down.
            parentNode.Nodes.Add(node);

            //Load the next level as well.
            if (recursive)
            {
                // Runs the same query as LoadTreeView for this folder's children. That means one
                // service call for each folder in the tree.
                ImageDataLoadSpan idls = new ImageDataLoadSpan(); ;

                idls.IsDirectory.Load = true;
                idls.Name.Load = true;

                EntityQuery eq = new EntityQuery();
                eq.SortExpression = "Name";
                eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Parent.Identifier", EntityQuery.SearchFilterCondition.Is, imageData.Identifier));

                ImageDataCollection images = Fenvolia.cSupport.Services.ImageDataCollectionService.Get(eq, idls);

                foreach (ImageData image in images)
                {
                    if (image.IsDirectory)
                    {
                        AddTreeNode(image, node, true);
                    }
                }

                foreach (ImageData image in images)
                {
                    if (!image.IsDirectory)
                    {
                        AddTreeNode(image, node, false);
                    }
                }
            }
        }

        /// <summary>
        /// The ContextMenuID set on each node picks one of these menus by its ID. The root's menu
        /// has no Rename or Delete, which matches the buttons NodeClick hides for identifier 1.
        /// </summary>
        private void InitializeContextMenu()
        {
            RadTreeViewContextMenu rootCtx = CreateTreeContextMenu("rootContextMenu", "FenvoliaOffice2007");
            rootCtx.Items.Add(new RadMenuItem("Add Folder"));
            rootCtx.Items.Add(new RadMenuItem("Insert Image"));
            rootCtx.Items.Add(new RadMenuItem("Edit"));
            rootCtx.Items.Add(new RadMenuItem("Expand All"));
            rootCtx.Items.Add(new RadMenuItem("Collapse All"));

            RadTreeViewContextMenu dirCtx = CreateTreeContextMenu("directoryContextMenu", "FenvoliaOffice2007");
            dirCtx.Items.Add(new RadMenuItem("Add Folder"));
            dirCtx.Items.Add(new RadMenuItem("Insert Image"));
            dirCtx.Items.Add(new RadMenuItem("Edit"));
            dirCtx.Items.Add(new RadMenuItem("Rename"));
            dirCtx.Items.Add(new RadMenuItem("Delete"));
            dirCtx.Items.Add(new RadMenuItem("Expand All"));
            dirCtx.Items.Add(new RadMenuItem("Collapse All"));

            RadTreeViewContextMenu imgCtx = CreateTreeContextMenu("imageContextMenu", "FenvoliaOffice2007");
            imgCtx.Items.Add(new RadMenuItem("Rename"));
            imgCtx.Items.Add(new RadMenuItem("Delete"));

            uxTreeView_ImageDirectories.ContextMenus.Add(rootCtx);
            uxTreeView_ImageDirectories.ContextMenus.Add(dirCtx);
            uxTreeView_ImageDirectories.ContextMenus.Add(imgCtx);
        }
        /// <summary>
        /// With embedded skins turned off, the named skin must come from the site's own
        /// stylesheets.
        /// </summary>
        private RadTreeViewContextMenu CreateTreeContextMenu(String id, String skin)
        {
            RadTreeViewContextMenu cM = new RadTreeViewContextMenu();
            cM.ID = id;
            cM.EnableEmbeddedSkins = false;
            cM.Skin = skin;
            return cM;
        }

        /// <summary>
        /// Deletes the selected item through the service first, and only then removes it from the
        /// tree. The parent is selected before the node is removed, so SelectedNode is still set
        /// when NodeClick rebuilds the pane. The Delete button is hidden for the root, so the
        /// selected node normally has a parent.
        /// </summary>
        protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
        {
            ImageDataLoadSpan idls = new ImageDataLoadSpan();

            idls.IsDirectory.Load = true;
            idls.Name.Load = true;

            RadTreeNode active = uxTreeView_ImageDirectories.SelectedNode;
            ImageData imageData = new ImageData(Int32.Parse(active.Value));

            Fenvolia.cSupport.Services.ImageDataService.Delete(imageData);

            uxTreeView_ImageDirectories.ClearSelectedNodes();
            active.ParentNode.Selected = true;
            active.Remove();

            uxTreeView_ImageDirectories_NodeClick(this, null);
        }

        /// <summary>
        /// Rebuilds the details pane from SelectedNode, ignoring sender and e. This is why
        /// LoadTreeView and the Delete handler can call it with null. The item is fetched again
        /// with its access groups so the pane shows stored values, not the node's text.
        /// </summary>
        protected void uxTreeView_ImageDirectories_NodeClick(object sender, RadTreeNodeEventArgs e)
        {
            ImageDataLoadSpan idls = new ImageDataLoadSpan();

            idls.Name.Load = true;
            idls.IsDirectory.Load = true;
            idls.IsAvailableToEud.Load = true;
            idls.GroupsWithAccess.Name.Load = true;
            idls.GroupsWithAccess.Description.Load = true;

            RadTreeNode activeNode = uxTreeView_ImageDirectories.SelectedNode;
            activeNode.Expanded = true;

            ImageData activeImageData = Fenvolia.cSupport.Services.ImageDataService.Get(Int32.Parse(activeNode.Value), idls);
            // Identifier 1 is the root, which cannot be deleted or renamed.
            uxLinkButton_Delete.Visible = !(activeImageData.Identifier == 1);
            uxLinkButton_Rename.Visible = !(activeImageData.Identifier == 1);

            uxPanel_GroupAccess.Visible = false;
            uxPanel_ImagePreview.Visible = false;
            // Folders show the add/insert/edit links and the group access panel, with groups
            // sorted by Name. Images hide those links and show a preview served by
            // ImageHandler.ashx, keyed by the item's identifier.
            if (activeImageData.IsDirectory)
            {
                uxLinkButton_AddFolder.Visible = true;
                uxLabel_AddInsertSpacer.Visible = true;
                uxLinkButton_InsertImage.Visible = true;
                uxLabel_InsertEditSpacer.Visible = true;
                uxLinkButton_Edit.Visible = true;

                uxLabel_DeleteSpacer.Visible = !(activeImageData.Identifier == 1);
                uxLabel_RenameSpacer.Visible = !(activeImageData.Identifier == 1);
                uxPanel_GroupAccess.Visible = true;
                uxLabel_GroupAccessFolderValue.Text = activeImageData.Name;
                uxLabel_AvailableToEud.Text = activeImageData.IsAvailableToEud ? "Yes" : "No";
                activeImageData.GroupsWithAccess.Sort("Name");
                uxRepeter_GroupAccess.DataSource = activeImageData.GroupsWithAccess;
                uxRepeter_GroupAccess.DataBind();
            }
            else
            {

                uxLinkButton_AddFolder.Visible = false;
                uxLabel_AddInsertSpacer.Visible = false;
                uxLinkButton_InsertImage.Visible = false;
                uxLabel_InsertEditSpacer.Visible = false;
                uxLinkButton_Edit.Visible = false;
                uxLabel_DeleteSpacer.Visible = true;
                uxLabel_RenameSpacer.Visible = false;
                uxPanel_ImagePreview.Visible = true;
                uxLabel_ImagePreviewImageName.Text = activeImageData.Name;
                uxImage_Preview.ToolTip = activeImageData.Name;
                uxImage_Preview.AlternateText = activeImageData.Name;
                uxImage_Preview.ImageUrl = String.Format("~/Handlers/ImageHandler.ashx?id={0}", activeImageData.Identifier);
            }
        }

        /// <summary>
        /// Saves an inline rename from the tree. The item is fetched again so its stored fields go
        /// back with the new name.
        /// </summary>
        protected void uxTreeView_ImageDirectories_NodeEdit(object sender, RadTreeNodeEditEventArgs e)
        {
            ImageDataLoadSpan idls = new ImageDataLoadSpan();

            idls.Name.Load = true;
            idls.IsDirectory.Load = true;
            idls.Parent.Load = true;

            ImageData imageData = Fenvolia.cSupport.Services.ImageDataService.Get(Int32.Parse(e.Node.Value), idls);

            String oldName = imageData.Name;
            // Writes e.Text to the node's text and to the entity's Name in one step. If the save
            // fails, oldName is what restores the node.
            imageData.Name = e.Node.Text = e.Text;

            //Wrap in a try catch because we must make sure the user know's they can't replace folders and if 
            //the replace fails the text box will still hold the new name.
            try
            {
                Fenvolia.cSupport.Services.ImageDataService.Save(imageData);
            }
            catch(Fenvolia.Exceptions.DuplicateEntryException)
            {
                // For a duplicate name, the alert wording depends on whether the item is a folder
                // or an image. In both cases the tree node goes back to the old name.
                if (imageData.IsDirectory)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Overwrite Folder Error", "alert('A folder with the same name already exists.');", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Overwrite Image Error", "alert('An image with the same name already exists.');", true);
                }

                e.Node.Text = oldName;
            }     
        }       
        /// <summary>
        /// Moves each dragged node under the node it was dropped on. An item whose stored parent
        /// already is the destination is skipped, since that drop only reordered nodes within the
        /// same folder. For the others the new parent is saved first and the node moves only when
        /// the save succeeds. On a duplicate name an alert is registered and the node stays where
        /// it was.
        /// </summary>
        protected void uxTreeView_ImageDirectories_NodeDrop(object sender, RadTreeNodeDragDropEventArgs e)
        {
            int destNodeIdentifier = Int32.Parse(e.DestDragNode.Value);

            foreach (RadTreeNode dragNode in e.DraggedNodes)
            {
                ImageDataLoadSpan idls = new ImageDataLoadSpan();

                idls.Name.Load = true;
                idls.IsDirectory.Load = true;
                idls.Parent.Load = true;

                ImageData imageData = Fenvolia.cSupport.Services.ImageDataService.Get(Int32.Parse(dragNode.Value), idls);

                //Check to see if this is realy new or we just sorted the list.
                if (imageData.Parent.Identifier != destNodeIdentifier)
                {

                    try
                    {
                        // The new parent is an ImageData built from the identifier alone, with
                        // nothing loaded.
                        imageData.Parent = new ImageData(destNodeIdentifier);
                        Fenvolia.cSupport.Services.ImageDataService.Save(imageData);
                        e.DestDragNode.Nodes.Add(dragNode);
                    }
                    catch (Fenvolia.Exceptions.DuplicateEntryException)
                    {
                        if (imageData.IsDirectory)
                        {
                            // Script blocks with the same type and key are registered once per
                            // response. So several failed items in one drop produce a single alert
                            // for each of the two kinds.
                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Overwrite Folder Error", "alert('A folder with a name same as the target already exists.');", true);
                        }
                        else
                        {
                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Overwrite Image Error", "alert('A file with a name same as the target already exists.');", true);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Throws the tree away and rebuilds it from storage. LoadTreeView again starts from the
        /// query string's item. The node named in uxHiddenField_SelectedNode is then found,
        /// revealed, selected and expanded. Its value must match the Value of a node in the rebuilt
        /// tree, or FindNodeByValue returns null and the next line fails.
        /// </summary>
        protected void uxButton_UpdateTree_Click(object sender, EventArgs e)
        {
            uxTreeView_ImageDirectories.Nodes.Clear();
            LoadTreeView();
            RadTreeNode selectedNode = uxTreeView_ImageDirectories.FindNodeByValue(uxHiddenField_SelectedNode.Value);
            selectedNode.ExpandParentNodes();
            selectedNode.Selected = true;
            selectedNode.Expanded = true;
        }
    }
}

/*
 * Shows workflow templates as an expandable tree and routes the user's tree actions. On first load
 * every template row is streamed from WorkflowTemplateProxyService, and the tree is rebuilt from
 * each row's level. The New, Edit, Insert and Add links open EditWorkflowTemplate.aspx, passing
 * the selected node's value in the query string. Copy-into-tree and delete actions call the proxy
 * service directly, report name clashes and in-use templates through a browser alert, and then
 * rebuild the tree. Throughout, a node's value is the template identifier, read from the tree or
 * from hidden fields posted by the client.
 */
using System;
using System.Web.UI;
using Fenvolia.cSupport.Web.UI;
using Telerik.Web.UI;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.Exceptions;

namespace Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement
{ 
    public partial class WorkflowTemplates : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built here only on the first request; after that it is rebuilt only by
            // handlers that change the stored templates.
            if ( !IsPostBack )
            {
                LoadHierarchyTree();
            }
        }

        /// <summary>
        /// Rows must arrive in depth-first order, each carrying its level, with 0 for a top-level
        /// template. The previous row's node is kept in newParentNode and its level in
        /// previousLevel, and each new row climbs up from that node to find its own parent.
        /// </summary>
        private void LoadHierarchyTree()
        {

            System.Data.IDataReader reader = null;
            string currentId = "";
            string name = "";
            string strDependsOnClosure = "";
            int currentLevel = 0;
            int previousLevel = 0;
            int numToMoveUp;
            int count;
            bool isRootNode = false;
            RadTreeNode newParentNode = null;
            RadTreeNode child = null;
            RadTreeNode newRootNode = null;

            // Cleared first so that a rebuild after a copy or delete does not add the roots a
            // second time.
            uxTreeView_Hierarchy.Nodes.Clear();

            var workflowTemplateProxyService = new WorkflowTemplateProxyService();

            try
            {
                // Columns used: 0 is the identifier, 1 the name, 2 the level and 4 optional
                // dependency text.
                reader = workflowTemplateProxyService.GetAllTemplatesAndHierarchies();

                while ( reader.Read() )
                {
                    currentId = reader.GetInt32( 0 ).ToString();
                    name = reader.GetString( 1 );
                    currentLevel = reader.GetInt32( 2 );

                    if ( !reader.IsDBNull( 3 ) )
                        reader.GetInt32( 3 ).ToString();
                    if ( !reader.IsDBNull( 4 ) )
                    {
                        strDependsOnClosure = reader.GetString( 4 );
                    }
                    else
                    {
                        strDependsOnClosure = "";
                    }

                    // For example, a row named Review whose column 4 holds Approval is shown as
                    // "Review (Depends on closure of Approval)"; a null or empty column leaves the
                    // name as it is.
                    if ( !String.IsNullOrEmpty( strDependsOnClosure ) )
                        name += string.Format(" (Depends on closure of {0})", strDependsOnClosure);

                    // check root node
                    if ( newParentNode == null )
                    {
                        newParentNode = new RadTreeNode( name, currentId );
                        isRootNode = true;
                    }
                    else if ( currentLevel == 0 )
                    {
                        // A level-0 row always starts a new top-level node, which ends the
                        // previous root's subtree.
                        newParentNode = new RadTreeNode( name, currentId );
                        isRootNode = true;
                    }

                    if ( currentLevel != 0 )
                    {
                        child = new RadTreeNode( name, currentId );
                        // The climb runs previousLevel - currentLevel + 1 times when the new row
                        // is no deeper than the last one, and not at all when it is deeper. For
                        // example, after a level-3 node a level-1 row climbs three times (3, 2, 1,
                        // then 0) and is added under the root; after a level-2 node a level-3 row
                        // climbs zero times and becomes its child.
                        numToMoveUp = currentLevel;
                        count = previousLevel;

                        while ( numToMoveUp <= count )
                        {
                            numToMoveUp++;
                            newParentNode = newParentNode.ParentNode;
                        }

                        newParentNode.Nodes.Add( child );
                    }

                    // Root node
                    if ( isRootNode && newParentNode != null )
                    {
                        // A root enters the control only on the row that created it; its later
                        // children attach to that same node object, which is already in the tree.
                        newRootNode = newParentNode;
                        uxTreeView_Hierarchy.Nodes.Add( newRootNode );
                    }

                    if ( isRootNode )
                    {
                        // After a root, the next row climbs from level 0 with the root itself as
                        // the parent, so a level-1 row lands directly under it.
                        previousLevel = 0;
                        isRootNode = false;
                    }
                    else
                    {
                        // Otherwise the child just added becomes the starting point for the next
                        // row's climb.
                        previousLevel = currentLevel;
                        if ( child != null )
                            newParentNode = child;
                    }
                }
            }
            finally
            {
                // Runs even when reading throws, so the reader is closed and the service disposed
                // on every path.
                if ( reader != null )
                    reader.Close();
                workflowTemplateProxyService.Dispose();
            }

            // Every level is shown open after each rebuild.
            uxTreeView_Hierarchy.ExpandAllNodes();

        }

        /// <summary>
        /// Opens the editor without any template identifier.
        /// </summary>
        protected void uxLinkButton_New_Click( object sender, EventArgs e )
        {
            Response.Redirect( this.ResolveUrl( "EditWorkflowTemplate.aspx?menuid=hierarchyTemplates" ) );
        }

        /// <summary>
        /// Edit, Insert and Add pass the selected node's value as ID, ChildID and ParentID
        /// respectively, so the editor can tell which action was chosen.
        /// </summary>
        protected void uxLinkButton_Edit_Click(object sender, EventArgs e)
        {
            Response.Redirect( this.ResolveUrl( string.Format("EditWorkflowTemplate.aspx?menuid=hierarchyTemplates&ID={0}", uxTreeView_Hierarchy.SelectedNode.Value )) );
        }

        protected void uxLinkButton_Insert_Click(object sender, EventArgs e)
        {
            Response.Redirect( this.ResolveUrl( string.Format("EditWorkflowTemplate.aspx?menuid=hierarchyTemplates&ChildID={0}", uxTreeView_Hierarchy.SelectedNode.Value )) );
        }

        protected void uxLinkButton_Add_Click(object sender, EventArgs e)
        {
            Response.Redirect( this.ResolveUrl( string.Format("EditWorkflowTemplate.aspx?menuid=hierarchyTemplates&ParentID={0}", uxTreeView_Hierarchy.SelectedNode.Value )) );
        }

        /// <summary>
        /// Copies the template whose identifier is in the previously-selected hidden field into the
        /// tree at the currently selected node, either as a child or inserted, depending on the
        /// mode hidden field.
        /// </summary>
        protected void uxButton_AddInsert_Click(object sender, EventArgs e)
        {
            RadTreeNode sourceNode = uxTreeView_Hierarchy.FindNodeByValue(uxHiddenField_PreviouslySelectedNode.Value);
            RadTreeNode destinationNode = uxTreeView_Hierarchy.FindNodeByValue(uxHiddenField_SelectedNode.Value);

            try
            {
                int iSourceTemplateId = -1;
                TemplateCreationMethod howTargetIsCreated = TemplateCreationMethod.AddChild;

                int newNodeParentSelectedNode = -1;

                try
                {
                    // If the target value does not parse, the handler returns here without
                    // rebuilding the tree.
                    newNodeParentSelectedNode = int.Parse( uxHiddenField_SelectedNode.Value );
                }
                catch (Exception)
                {
                    return;
                }

                // An empty or non-numeric source value throws FormatException here; it is caught
                // below, and the tree is still rebuilt.
                iSourceTemplateId = int.Parse(uxHiddenField_PreviouslySelectedNode.Value);

                // Only the exact value "add" selects AddChild; any other value, including an empty
                // one, selects Insert.
                if (uxHiddenField_AddInsertMode.Value == "add")
                    howTargetIsCreated = TemplateCreationMethod.AddChild;
                else
                    howTargetIsCreated = TemplateCreationMethod.Insert;

                var templateProxyService = new WorkflowTemplateProxyService();
                try
                {
                    templateProxyService.CopyWorkflowTemplateIntoTree(newNodeParentSelectedNode, howTargetIsCreated, iSourceTemplateId);
                }
                catch (DuplicateEntryException)
                {
                    // A name clash at the target level is reported as a browser alert rather than
                    // an error page, and the tree is still rebuilt.
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "errorJS", "alert('An existing hierarchy template with the same name exists at this level already');", true);
                }
                finally
                {
                    templateProxyService.Dispose();
                }
            }
            catch (InvalidCastException)
            {
                // sometimes this will happen if you double click. pop here so the page reloads and doesnt throw errors
            }
            catch (FormatException)
            {
                // same as above when the previously selected node value is empty or not a number
            }
            // Reached after a success or a handled failure, so the tree shows the current stored
            // state.
            LoadHierarchyTree();
        }

        /// <summary>
        /// The Delete link removes only the selected template, and the tree is rebuilt only if the
        /// delete succeeded.
        /// </summary>
        protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
        {
            bool success = DeleteTemplate(int.Parse(uxTreeView_Hierarchy.SelectedNode.Value), false);
			if (success)
			{
				LoadHierarchyTree();
			}
        }

        protected void uxButton_DeleteNodeAndChildren_Click(object sender, EventArgs e)
        {
            // Passes true so that the selected template's descendants are removed along with it.
            bool success = DeleteTemplate(int.Parse(uxTreeView_Hierarchy.SelectedNode.Value), true);
			if (success)
			{
				LoadHierarchyTree();
			}
        }

        protected void uxButton_DeleteSingleNode_Click(object sender, EventArgs e)
        {
            bool success = DeleteTemplate(int.Parse(uxTreeView_Hierarchy.SelectedNode.Value), false);
			if (success)
			{
				LoadHierarchyTree();
			}
        }

        /// <summary>
        /// Returns false without calling the service when id is zero or negative, and also false
        /// when the service raises FenvoliaConstraintException, after alerting that the template is
        /// in use. Any other exception propagates once the service has been disposed.
        /// </summary>
        private bool DeleteTemplate(int id, bool removeChildren)
        {
            bool success = false;

            if ( id > 0 )
            {
				success = true;

                var templateProxyService = new WorkflowTemplateProxyService();
                try
                {
					try
					{
						templateProxyService.DeleteWorkflowTemplate( id, removeChildren );
					}
					catch (FenvoliaConstraintException)
					{
						ScriptManager.RegisterClientScriptBlock(this, GetType(), "errorJS", "alert('The selected template cannot be deleted because it is being used by another feature in iSupport.');", true);
						success = false;
					}
                }
                finally
                {
                    templateProxyService.Dispose();
                }
            }
			return success;

        }
    }
}

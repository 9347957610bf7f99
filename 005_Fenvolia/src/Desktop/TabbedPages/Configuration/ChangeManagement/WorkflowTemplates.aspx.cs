/*
 * Shows each change workflow definition's item hierarchy as a tree and lets the user edit, extend,
 * copy into and delete it. LoadHierarchyTree rebuilds the tree from the stored definitions. Each
 * node's Value holds the item Guid and its Category holds the definition's Identifier; the
 * redirect handlers pass these, plus the node's Level, to EditWorkflowItem.aspx. The add/insert
 * handler copies a subtree into another hierarchy: it first clones each item's change template and
 * gives the item a new Guid, then remaps dependencies within the copy. The delete handlers check
 * IsActive, remove an item with or without its children and delete the affected templates, then
 * either save the serialized hierarchy or delete the whole definition once it is empty.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Services;
using Telerik.Web.UI;
using System.Web;
using Fenvolia.Exceptions;

namespace Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement
{
  public partial class WorkflowTemplates : Fenvolia.cSupport.Web.UI.LicensedPageBase
  {
    protected void Page_Load(object sender, EventArgs e)
    {

      // The tree is built only on the first request; the handlers that change a hierarchy rebuild
      // it themselves after saving.
      if (!IsPostBack)
      {
        LoadHierarchyTree();
      }
    }

    private void LoadHierarchyTree()
    {
      // Cleared first because this also runs after saves and deletes, which would otherwise add
      // every node a second time.
      uxTreeView_Hierarchy.Nodes.Clear();

      // Each top-level item of each definition becomes a root node, so a definition with three
      // top-level items gives three root nodes; only the Category value ties them to their
      // definition.
      ChangeWorkflowDefinitionCollection workflows = ChangeWorkflowDefinitionCollectionService.Get(new ChangeWorkflowDefinitionLoadSpan(true));

      foreach (ChangeWorkflowDefinition workflow in workflows)
      {
        foreach (WorkflowItem item in workflow.WorkflowHierarchy.Items)
        {
          RadTreeNode itemnode = new RadTreeNode();

          AddItemToTree(itemnode, item, workflow);
          uxTreeView_Hierarchy.Nodes.Add(itemnode);
        }
      }
    }

    /// <summary>
    /// Method to add current item as tree node and will recursively call itself for all children
    /// </summary>
    /// <param name="node"></param>
    /// <param name="item"></param>
    private void AddItemToTree(RadTreeNode node, WorkflowItem item, ChangeWorkflowDefinition workflow)
    {
      node.Text = item.Name;

      // The dependency is shown only when the Guid is set and FindItem finds that item in the same
      // hierarchy; an item "Review" depending on "Approve" reads "Review (Depends on closure of
      // Approve)". A Guid with no match leaves the plain name.
      if (item.DependsUponWorkflowItemGuid != Guid.Empty)
      {
        WorkflowItem parent = workflow.WorkflowHierarchy.FindItem(item.DependsUponWorkflowItemGuid);

        if (parent != null)
        {
          node.Text = string.Format("{0} (Depends on closure of {1})", node.Text, parent.Name);
        }
      }

      // The edit, insert, add and delete handlers read these two values back from the selected
      // node, so they must stay the item Guid and the definition Identifier.
      node.Value = item.Guid.ToString();
      node.Category = workflow.Identifier.ToString();


      // Every node is expanded, so the whole hierarchy is visible after each rebuild.
      node.Expanded = true;

      // Children are built depth first and appended in list order, so the tree mirrors ChildItems.
      foreach (WorkflowItem childItem in item.ChildItems)
      {
        RadTreeNode itemnode = new RadTreeNode();

        AddItemToTree(itemnode, childItem, workflow);
        node.Nodes.Add(itemnode);
      }
    }



    protected void uxLinkButton_New_Click(object sender, EventArgs e)
    {
      // Starts a new item with no selection in the query string.
      this.Response.Redirect(this.ResolveUrl(@"EditWorkflowItem.aspx?menuid=changeHierarchyTemplates"));
    }

    protected void uxLinkButton_Edit_Click(object sender, EventArgs e)
    {
      // Passes the selected item's Guid, its definition's Identifier and the node's depth as
      // Level; a node must be selected for this to run.
      this.Response.Redirect(this.ResolveUrl(string.Format(@"EditWorkflowItem.aspx?menuid=changeHierarchyTemplates&Guid={0}&ID={1}&Level={2}",
          uxTreeView_Hierarchy.SelectedNode.Value,
          uxTreeView_Hierarchy.SelectedNode.Category,
          uxTreeView_Hierarchy.SelectedNode.Level)));
    }

    protected void uxLinkButton_Insert_Click(object sender, EventArgs e)
    {
      // Unlike Edit, the Guid goes as SelectedGuid. ParentGuid carries the parent node's Value, or
      // an empty string when the selection is a root node.
      this.Response.Redirect(this.ResolveUrl(string.Format(@"EditWorkflowItem.aspx?menuid=changeHierarchyTemplates&SelectedGuid={0}&ID={1}&Level={2}&ParentGuid={3}",
          uxTreeView_Hierarchy.SelectedNode.Value,
          uxTreeView_Hierarchy.SelectedNode.Category,
          uxTreeView_Hierarchy.SelectedNode.Level,
          uxTreeView_Hierarchy.SelectedNode.ParentNode == null ? "" : uxTreeView_Hierarchy.SelectedNode.ParentNode.Value)));
    }

    protected void uxLinkButton_Add_Click(object sender, EventArgs e)
    {
      // Same as Insert but without ParentGuid.
      this.Response.Redirect(this.ResolveUrl(string.Format(@"EditWorkflowItem.aspx?menuid=changeHierarchyTemplates&SelectedGuid={0}&ID={1}&Level={2}",
          uxTreeView_Hierarchy.SelectedNode.Value,
          uxTreeView_Hierarchy.SelectedNode.Category,
          uxTreeView_Hierarchy.SelectedNode.Level)));
    }

    protected void uxButton_AddInsert_Click(object sender, EventArgs e)
    {
      // Both hidden fields hold node Values, that is, item Guids; the previously selected node is
      // where the copy goes and the selected node is what gets copied.
      RadTreeNode previouslySelectedNode = uxTreeView_Hierarchy.FindNodeByValue(uxHiddenField_PreviouslySelectedNode.Value);
      RadTreeNode selectedNode = uxTreeView_Hierarchy.FindNodeByValue(uxHiddenField_SelectedNode.Value);
      // The definitions are looked up by the item Guids taken from the nodes: the target comes
      // from the previously selected node and the source from the selected one.
      ChangeWorkflowDefinition targetWorkflow = ChangeWorkflowDefinitionService.GetByGuid(new Guid(previouslySelectedNode.Value), new ChangeWorkflowDefinitionLoadSpan(true));
      ChangeWorkflowDefinition sourceWorkflow = ChangeWorkflowDefinitionService.GetByGuid(new Guid(selectedNode.Value), new ChangeWorkflowDefinitionLoadSpan(true));
      ChangeWorkflowHierarchy target = targetWorkflow.WorkflowHierarchy;
      ChangeWorkflowHierarchy source = sourceWorkflow.WorkflowHierarchy;

      // Maps each copied item's old Guid to its new one. CopyTemplates fills it and
      // RemapDependencies reads it, so both calls must share this instance and run in that order.
      Dictionary<Guid, Guid> dependancyDictionary = new Dictionary<Guid, Guid>();

      // Any mode value other than "add" is handled as an insert.
      if (uxHiddenField_AddInsertMode.Value == "add")
      {
        WorkflowItem parentTargetItem = target.FindItem(new Guid(previouslySelectedNode.Value));
        WorkflowItem sourceItem = source.FindItem(new Guid(selectedNode.Value));

        // The copy is made in place: sourceItem itself gets new Guids and template ids before it
        // is attached to the target, and only the target definition is saved below.
        CopyTemplates(sourceItem, dependancyDictionary);
        RemapDependencies(sourceItem, dependancyDictionary);

        // In add mode the copy becomes the last child of the target item.
        parentTargetItem.ChildItems.Add(sourceItem);
      }
      else if (previouslySelectedNode.ParentNode != null)
      {
        WorkflowItem parentTargetItem = target.FindItem(new Guid(previouslySelectedNode.ParentNode.Value));
        WorkflowItem targetItem = target.FindItem(new Guid(previouslySelectedNode.Value));
        WorkflowItem sourceItem = source.FindItem(new Guid(selectedNode.Value));

        CopyTemplates(sourceItem, dependancyDictionary);
        RemapDependencies(sourceItem, dependancyDictionary);

        // The index is read before the target moves, so the copy lands where the target was; for
        // children [X, T, Y] with T the target, the result is [X, S, Y], with T as S's last child.
        int index = parentTargetItem.ChildItems.IndexOf(targetItem);

        sourceItem.ChildItems.Add(targetItem);

        parentTargetItem.ChildItems.Remove(targetItem);
        parentTargetItem.ChildItems.Insert(index, sourceItem);
      }
      else
      {
        // The source takes the target's place among the top-level items, with the target as its last child.
        WorkflowItem targetItem = target.FindItem(new Guid(previouslySelectedNode.Value));
        WorkflowItem sourceItem = source.FindItem(new Guid(selectedNode.Value));
        CopyTemplates(sourceItem, dependancyDictionary);
        RemapDependencies(sourceItem, dependancyDictionary);

        // Same swap as above, done on the top-level list because the target node has no parent.
        int index = target.Items.IndexOf(targetItem);

        sourceItem.ChildItems.Add(targetItem);
        target.Items.Remove(targetItem);
        target.Items.Insert(index, sourceItem);
      }

      // The items are stored only through this serialized Workflow field, so it must be refreshed
      // before saving.
      targetWorkflow.Workflow = target.Serialize();
      ChangeWorkflowDefinitionService.Save(targetWorkflow);

      LoadHierarchyTree();
    }

    /// <summary>
    /// Used to copy change templates
    /// </summary>
    private void CopyTemplates(WorkflowItem item, Dictionary<Guid, Guid> dependancyDictionary)
    {
      // Loads the item's current template so its settings can be cloned; each copied item gets a
      // template of its own instead of sharing the source's.
      ChangeTemplate template = ChangeTemplateService.Get(item.TemplateId,new ChangeTemplateLoadSpan(true));
      ChangeTemplate newTemplate = new ChangeTemplate();

      // Related entities are referenced through new objects built from their Identifier alone.
      newTemplate.Assignee = new SupportRepresentative(template.Assignee.Identifier);
      newTemplate.AssigneeGroup = new Group(template.AssigneeGroup.Identifier);
      newTemplate.AvailableToCustomers = template.AvailableToCustomers;
      newTemplate.AvailableToReps = template.AvailableToReps;
      newTemplate.Category = new Category(template.Category.Identifier);
      newTemplate.DefaultChangeType = new CustomChangeType(template.DefaultChangeType.Identifier);
      newTemplate.DefaultDueInterval = template.DefaultDueInterval;
      newTemplate.DefaultMapping = new UrgencyImpactMapping(template.DefaultMapping.Identifier);
      newTemplate.DefaultReviewInterval = template.DefaultReviewInterval;
      newTemplate.DefaultScheduledImplementationInterval = template.DefaultScheduledImplementationInterval;
      newTemplate.DefaultStatus = new ChangeStatus(template.DefaultStatus.Identifier);
      newTemplate.Description = template.Description;
      newTemplate.DisplayCallScript = template.DisplayCallScript;
      // Copies are always marked as workflow templates, whatever the source's flag.
      newTemplate.IsWorkflowTemplate = true;
      newTemplate.Name = template.Name;
      newTemplate.Reason = template.Reason;
      newTemplate.Results = template.Results;
      newTemplate.ServiceLevelAgreement = new ServiceLevelAgreement(template.ServiceLevelAgreement.Identifier);
      newTemplate.LoadBalancedRouteGroup = new Group(template.LoadBalancedRouteGroup.Identifier);
      newTemplate.LoadBalancedRouteLocation = new Location(template.LoadBalancedRouteLocation.Identifier);
      newTemplate.RouteMethod = template.RouteMethod;

      // Saved before the next line so the item takes the new template's Identifier.
      ChangeTemplateService.Save(newTemplate);

      item.TemplateId = newTemplate.Identifier;

      Guid oldGuid = item.Guid;
      // Each copied item gets a fresh Guid, so the copy cannot clash with the items it came from.
      item.Guid = Guid.NewGuid();

      // Dictionary.Add throws if an old Guid appears twice in the copied subtree, so Guids must be
      // unique within it.
      dependancyDictionary.Add(oldGuid, item.Guid);

      // Children are copied after their parent, so the remap check below sees new Guids for
      // ancestors, descendants and earlier siblings' subtrees, but not for siblings still to come.
      foreach (WorkflowItem childItem in item.ChildItems)
      {
        CopyTemplates(childItem,dependancyDictionary);
      }

      // This first remap catches dependencies on items already copied. For children B and C where
      // B depends on C, B is checked before C is copied, so only RemapDependencies changes B's
      // dependency to C's new Guid.
      if (item.DependsUponWorkflowItemGuid != Guid.Empty && dependancyDictionary.ContainsKey(item.DependsUponWorkflowItemGuid))
      {
        item.DependsUponWorkflowItemGuid = dependancyDictionary[item.DependsUponWorkflowItemGuid];
      }

    }

    /// <summary>
    /// Remaps dependencies in a copied subtree once every item in it has its new Guid.
    /// </summary>
    private void RemapDependencies(WorkflowItem item, Dictionary<Guid, Guid> dependancyDictionary)
    {
      // The keys are old Guids only, so a dependency already remapped by CopyTemplates is left
      // alone, and one pointing outside the copied subtree keeps its original Guid.
      if (item.DependsUponWorkflowItemGuid != Guid.Empty && dependancyDictionary.ContainsKey(item.DependsUponWorkflowItemGuid))
      {
        item.DependsUponWorkflowItemGuid = dependancyDictionary[item.DependsUponWorkflowItemGuid];
      }

      foreach (WorkflowItem childItem in item.ChildItems)
      {
        RemapDependencies(childItem, dependancyDictionary);
      }
    }

    protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
    {
      try
      {
        // The constraint exception is thrown and caught here to reach the alert; the same alert
        // also shows if DeleteHierarchyNode throws that exception.
        if (!IsActive())
        {
          DeleteHierarchyNode();
        }
        else
        {
          throw new FenvoliaConstraintException();
        }
      }
      catch (FenvoliaConstraintException)
      {
        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS", "alert('The selected template cannot be deleted because it is being used by another feature in iSupport.');", true);
      }
     
    }

    /// <summary>
    /// Method to delete/update Workflow and related Template
    /// </summary>
    private void DeleteHierarchyNode()
    {
      // The selected node's Value, an item Guid, serves both for the definition lookup and for
      // FindItem.
      ChangeWorkflowDefinition workflow = ChangeWorkflowDefinitionService.GetByGuid(new Guid(uxTreeView_Hierarchy.SelectedNode.Value), new ChangeWorkflowDefinitionLoadSpan(true));
      ChangeWorkflowHierarchy hierarchy = workflow.WorkflowHierarchy;

      WorkflowItem selectedItem = workflow.WorkflowHierarchy.FindItem(new Guid(uxTreeView_Hierarchy.SelectedNode.Value));

      // Removes the item with its whole subtree and deletes the templates of all of them.
      RemoveWorkflowItem(selectedItem.Guid, hierarchy.Items);

      workflow.Workflow = hierarchy.Serialize();
      // When no top-level items remain, the definition itself is deleted instead of being saved
      // empty.
      if (workflow.WorkflowHierarchy.Items.Count == 0)
        ChangeWorkflowDefinitionService.Delete(workflow);
      else
        ChangeWorkflowDefinitionService.Save(workflow);

      // Rebuilt after the save or delete so the removed nodes disappear.
      LoadHierarchyTree();
    }

    private void RemoveWorkflowItem(Guid itemToDeleteGuid, List<WorkflowItem> items)
    {
      // Each visited item that depends on the deleted one loses that dependency. Items after the
      // match in the same list are visited too.
      foreach (WorkflowItem workflowItem in items.ToArray())
      {
        // Matching is by Guid, so every item with that Guid at any depth is removed.
        if (workflowItem.Guid == itemToDeleteGuid)
        {
          // Descendant templates are deleted before the item's own, and the descendants leave the
          // hierarchy together with the item.
          DeleteChildrenTemplates(workflowItem.ChildItems);
          ChangeTemplateService.Delete(new ChangeTemplate(workflowItem.TemplateId));

          // The loop runs over a copy, so Remove does not disturb it. The continue skips the
          // removed item's children.
          items.Remove(workflowItem);

          continue;
        }
        else if (workflowItem.DependsUponWorkflowItemGuid == itemToDeleteGuid)
        {
          workflowItem.DependsUponWorkflowItemGuid = Guid.Empty;
        }

        // Recursion searches every level below the items that did not match.
        RemoveWorkflowItem(itemToDeleteGuid, workflowItem.ChildItems);
      }
    }

    private void DeleteChildrenTemplates(List<WorkflowItem> list)
    {
      foreach (WorkflowItem item in list)
      {
        // Post-order: for an item A with child B and grandchild C, the templates are deleted in
        // the order C, B, then A.
        DeleteChildrenTemplates(item.ChildItems);
        ChangeTemplateService.Delete(new ChangeTemplate(item.TemplateId));      
      }
    }

    /// <summary>
    /// Deletes one item and moves its children up a level: they are appended to the list that
    /// held it, the top-level list or its parent's children.
    /// </summary>
    private void RemoveWorkflowItemKeepChildren(Guid itemToDeleteGuid, List<WorkflowItem> items)
    {
      foreach (WorkflowItem workflowItem in items.ToArray())
      {
        if (workflowItem.Guid == itemToDeleteGuid)
        {
          // For [A, B, E] where B has children C and D, deleting B gives [A, E, C, D]: the
          // children go to the end of the list, not to B's position.
          items.AddRange(workflowItem.ChildItems);

          // Only this item's template is deleted; the promoted children keep theirs.
          ChangeTemplateService.Delete(new ChangeTemplate(workflowItem.TemplateId));

          // The loop runs over a copy, so the changes to the list above do not disturb it. The
          // continue skips the removed item's children.
          items.Remove(workflowItem);
          continue;
        }
        else if (workflowItem.DependsUponWorkflowItemGuid == itemToDeleteGuid)
        {
          workflowItem.DependsUponWorkflowItemGuid = Guid.Empty;
        }

        RemoveWorkflowItemKeepChildren(itemToDeleteGuid, workflowItem.ChildItems);
      }

    }

    /// <summary>
    /// Behaves exactly like uxLinkButton_Delete_Click: the item goes with its whole subtree.
    /// </summary>
    protected void uxButton_DeleteNodeAndChildren_Click(object sender, EventArgs e)
    {
      try
      {
        if (!IsActive())
        {
          DeleteHierarchyNode();
        }
        else
        {
          throw new FenvoliaConstraintException();
        }
      }
      catch (FenvoliaConstraintException)
      {
        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS", "alert('The selected template cannot be deleted because it is being used by another feature in iSupport.');", true);
      }


    }

    protected void uxButton_DeleteSingleNode_Click(object sender, EventArgs e)
    {
      try
      {
        if (!IsActive())
        {

          ChangeWorkflowDefinition workflow = ChangeWorkflowDefinitionService.GetByGuid(new Guid(uxTreeView_Hierarchy.SelectedNode.Value), new ChangeWorkflowDefinitionLoadSpan(true));
          ChangeWorkflowHierarchy hierarchy = workflow.WorkflowHierarchy;

          WorkflowItem selectedItem = workflow.WorkflowHierarchy.FindItem(new Guid(uxTreeView_Hierarchy.SelectedNode.Value));

          // Unlike DeleteHierarchyNode, the children stay in the hierarchy one level up and keep
          // their templates.
          RemoveWorkflowItemKeepChildren(selectedItem.Guid, hierarchy.Items);

          workflow.Workflow = hierarchy.Serialize();
          // Same rule as DeleteHierarchyNode: an empty hierarchy deletes the definition.
          if (workflow.WorkflowHierarchy.Items.Count == 0)
            ChangeWorkflowDefinitionService.Delete(workflow);
          else
            ChangeWorkflowDefinitionService.Save(workflow);
        }
        else
        {
          throw new FenvoliaConstraintException();
        }
      }
      catch (FenvoliaConstraintException)
      {
        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS", "alert('The selected template cannot be deleted because it is being used by another feature in iSupport.');", true);
      }
      // Outside the try, so the tree is rebuilt even when the delete was refused.
      LoadHierarchyTree();
    }

    private bool IsActive()
    {
      // Looks up a change workflow by the selected item's Guid; the item counts as in use when the
      // returned entity is not new.
      ChangeWorkflow change = ChangeWorkflowService.GetByGuid(new Guid(uxTreeView_Hierarchy.SelectedNode.Value), new ChangeWorkflowLoadSpan(true));

      return !change.IsNew;
    }


  }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using Telerik.Web.UI;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
  /// <summary>
  /// This is the main screen for a change request in the cSupport Change Manager application.
  /// </summary>
  public partial class ChangePage : LicensedPageBase
  {
    #region Change Workflow Handlers

    /// <summary>
    /// Removes the current change from its current hierarchy.
    /// </summary>
    private void RemoveCurrentChangeFromHierarchy()
    {
      // Get the current change workflow hierarchy that the current change is tied to.
      var wfh = new ChangeWorkflowHierarchy();
      // Items[0] is read as the root of the hierarchy, so Items must hold at least one item.
      wfh = this.CurrentChange.Workflow.WorkflowHierarchy;

      // Get the object to update it with
      var cw = new ChangeWorkflow(this.CurrentChange.Workflow.Identifier, this.CurrentChange.LoadSpan.Workflow);

      // Load only the change number for this change.
      var cls = new ChangeLoadSpan(false);
      cls.Number.Load = true;

      // Set a date for all audit history entries to use
      var ahd = DateTime.Now;

      // Check to see if this is the parent change of the hierarchy.
      if (wfh.Items[0].ChangeId == this.CurrentChange.Identifier)
      {
        // Create an audit history entry for the change this operation will
        // be performed on.

        var ah = new ChangeAuditHistory();
        ah.ChangeNumber = this.CurrentChange.Number;
        // All entries from one operation share ahd, so they show the same time.
        ah.CreatedDate = ahd;
        ah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

        // Create a string builder for the change audit history entry as it is going to
        // have variable text depending on the number of change requests removed from the
        // hierarchy.
        var ahs = new StringBuilder();

        // Loop through the children of the parent workflow item.
        foreach (var item in wfh.Items[0].ChildItems)
        {
          // Check if the child item has children of its own.
          if (item.ChildItems.Count > 0)
          {
            // A change should be made to correct the hierarchy that
            // exists as a result of the current change being deleted.

            // Set the new change workflow object to be updated
            var newCW = new ChangeWorkflow();
            // When the current change is the root, each child with children of its own becomes the
            // root of a new workflow holding its subtree. Leaf children are unlinked, and the old
            // workflow is deleted at the end.
            var newWFH = new ChangeWorkflowHierarchy();
            var changeIds = new List<Int32>();

            newWFH.Items.Add(item);
            // An item with ChangeId 0 carries no change, so it is left out of the list of changes
            // to relink.
            if(item.ChangeId != 0)
              changeIds.Add(item.ChangeId);
            ChangeWorkflowService.FindChangesForHierarchy(changeIds, item.ChildItems);
            ChangeWorkflowService.RemoveInvalidDependancies(newWFH.Items, newWFH);

            // Set the new Change Workflow object to what we want and then save it.
            newCW.Workflow = newWFH.Serialize();
            ChangeWorkflowService.Save(newCW);

            foreach (var changeId in changeIds)
            {
              // newCW.Identifier is read only after Save, so each change in the subtree is linked
              // to the stored workflow.
              ChangeService.UpdateCurrentWorkflowIdentifier(new Change(changeId), new ChangeWorkflow(newCW.Identifier));
            }
          }
          else
          {
            // A leaf child ends up in no workflow; it is given an empty ChangeWorkflow link.
            if (item.ChangeId > 0)
            {
              ChangeService.UpdateCurrentWorkflowIdentifier(new Change(item.ChangeId), new ChangeWorkflow());
            }
          }

          // Create a separate audit history entry for the change this operation touches
          // so its in its own history log.
          if (item.ChangeId > 0)
          {
            var c = ChangeService.Get(item.ChangeId, cls);

            // Each removed link is logged on both sides. The current change's entry lists every
            // removed child, and each child gets its own entry naming the current change.
            ahs.AppendFormat(REMOVE_CHANGE_RELATIONSHIP,
                             ChangeService.GetChangeLink(c));
            ahs.Append(Environment.NewLine);

            // Create the audit history entry.
            var cah = new ChangeAuditHistory();
            cah.ChangeNumber = c.Number;
            cah.CreatedDate = ahd;
            cah.Entry = String.Format(REMOVE_CHANGE_RELATIONSHIP,
                                      ChangeService.GetChangeLink(this.CurrentChange));
            cah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

            ChangeAuditHistoryService.Save(cah);
          }
        }

        // Set the audit history entry.
        ah.Entry = ahs.ToString().Trim();

        // Save the audit history
        ChangeAuditHistoryService.Save(ah);

        // Updated the workflow for the current change to an empty workflow object
        // so its not included.
        ChangeService.UpdateCurrentWorkflowIdentifier(new Change(this.CurrentChange.Identifier),
                                                      new ChangeWorkflow());

        // Set the workflow and workflow hierarchy fields for this change.
        this.CurrentChange.Workflow = new ChangeWorkflow();
        // This field holds the page's workflow id. It is emptied whenever the change is left
        // without a workflow, and it is set to the new id when the change moves to a workflow of
        // its own.
        this.uxHiddenField_WorkflowHierarchyId.Value = "";

        // Now delete the workflow.
        ChangeWorkflowService.Delete(cw);
      }
      else
      {
        // Get the item for the change we want to manage.
        var wfi = wfh.FindItem(ChangeWorkflowService.FindItemForChange(wfh.Items,
                                                                       this.CurrentChange.Identifier));

        // Get the parent for the item
        var pwfi = wfh.FindItem(ChangeWorkflowService.FindParentItemForChange(wfh.Items, wfi));

        // Create an audit history entry for the change this operation will
        // be performed on.
        var ahp = new ChangeAuditHistory();
        ahp.ChangeNumber = this.CurrentChange.Number;
        ahp.CreatedDate = ahd;
        ahp.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

        // Create a string builder for the change audit history entry as it is going to
        // have variable text depending on the number of change requests removed from the
        // hierarchy.
        var ahsp = new StringBuilder();

        // Load the parent change if the item has a parent that is tied to a change.
        Change pc = new Change();
        // pwfi is null, or has ChangeId 0, when there is no parent change. pc then stays a new
        // Change, IsNew is true, and no parent entries are written.
        if (pwfi != null && pwfi.ChangeId > 0)
        {
          pc = ChangeService.Get(pwfi.ChangeId, cls);
        }

        // The parent gets an entry naming the current change. The current change's entry lists the
        // parent ahead of its children.
        if (!pc.IsNew)
        {
          ahsp.AppendFormat(REMOVE_CHANGE_RELATIONSHIP,
                            ChangeService.GetChangeLink(pc));
          ahsp.Append(Environment.NewLine);

          var ah = new ChangeAuditHistory();

          // Set the entry to remove the history entry showing that we are removing this change
          // from the children that are being moved.
          ah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
          ah.ChangeNumber = pc.Number;
          ah.CreatedDate = ahd;
          ah.Entry = String.Format(REMOVE_CHANGE_RELATIONSHIP,
                                   ChangeService.GetChangeLink(this.CurrentChange));
          ChangeAuditHistoryService.Save(ah);
        }

        // Loop through the children of the current item
        foreach (var item in wfi.ChildItems)
        {
          if (item.ChangeId == 0) continue;
          // Create a separate audit history entry for the change this operation touches
          // so its in its own history log.
          var c = ChangeService.Get(item.ChangeId, cls);

          // Set the entry to remove the history entry showing that we are garbage collecting from the
          // children
          ahsp.AppendFormat(REMOVE_CHANGE_RELATIONSHIP,
                            ChangeService.GetChangeLink(c));
          ahsp.Append(Environment.NewLine);

          // Create the audit history entry.
          var cah = new ChangeAuditHistory();
          cah.ChangeNumber = c.Number;
          cah.CreatedDate = ahd;
          cah.Entry = String.Format(REMOVE_CHANGE_RELATIONSHIP,
                                    ChangeService.GetChangeLink(this.CurrentChange));
          cah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

          ChangeAuditHistoryService.Save(cah);
        }

        // Set the audit history entry.
        ahp.Entry = ahsp.ToString().Trim();

        // Save the audit history.
        ChangeAuditHistoryService.Save(ahp);

        // Remove the current change from the hierarchy but keep its children
        ChangeWorkflowService.RemoveWorkflowItemKeepChildren(wfh.Items, wfh.Items[0], this.CurrentChange.Identifier);

        // Check for and remove inValid dependancies now
        ChangeWorkflowService.RemoveInvalidDependancies(wfh.Items, wfh);

        // Update the workflow and save it.
        cw.Workflow = wfh.Serialize();
        // Only the current change is unlinked in this branch; its children stay in this workflow,
        // which is kept.
        ChangeWorkflowService.Save(cw);

        // Set the workflow for the current change to an empty one and
        // clear the hidden field for the change workflow hierarchy identifier.
        ChangeService.UpdateCurrentWorkflowIdentifier(new Change(this.CurrentChange.Identifier), new ChangeWorkflow());
        this.CurrentChange.Workflow = new ChangeWorkflow();
        uxHiddenField_WorkflowHierarchyId.Value = "";
      }
    }

    /// <summary>
    /// Removes the children of the current change that are in the same workflow.
    /// </summary>
    private void RemoveChildrenFromHierarchy()
    {
      // Get the current change workflow hierarchy that the current change is tied to.
      var wfh = new ChangeWorkflowHierarchy();
      wfh = this.CurrentChange.Workflow.WorkflowHierarchy;

      // Get the object to update it with
      var cw = new ChangeWorkflow(this.CurrentChange.Workflow.Identifier, this.CurrentChange.LoadSpan.Workflow);

      // Load only the change number for this change.
      var cls = new ChangeLoadSpan(false);
      // Only Number is loaded for the changes read in the loops below.
      cls.Number.Load = true;

      // Set a date for all audit history entries to use
      var ahd = DateTime.Now;

      // Get the item for the change we want to manage.
      var wfi = wfh.FindItem(ChangeWorkflowService.FindItemForChange(wfh.Items,
                                                                     this.CurrentChange.Identifier));

      // Create an audit history entry for the change this operation will
      // be performed on.
      var ah = new ChangeAuditHistory();
      ah.ChangeNumber = this.CurrentChange.Number;
      ah.CreatedDate = ahd;
      ah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

      // Create a string builder for the change audit history entry as it is going to
      // have variable text depending on the number of change requests removed from the
      // hierarchy.
      var ahs = new StringBuilder();

      // First remove all the children for this change
      foreach (var childitem in wfi.ChildItems)
      {
        // Check if the child item has children of its own.
        if (childitem.ChildItems.Count > 0)
        {
          // A change should be made to correct the hierarchy that
          // exists as a result of the current change being deleted.

          // Set the new change workflow object to be updated
          var newCW = new ChangeWorkflow();
          var newWFH = new ChangeWorkflowHierarchy();
          var changeIds = new List<Int32>();

          changeIds.Add(childitem.ChangeId);
          ChangeWorkflowService.FindChangesForHierarchy(changeIds, childitem.ChildItems);

          // The child item becomes the root of a new workflow and brings its subtree with it.
          // Every change collected for that subtree is then relinked to the new workflow.
          newWFH.Items.Add(childitem);
          ChangeWorkflowService.RemoveInvalidDependancies(newWFH.Items, newWFH);

          // Set the new Change Workflow object to what we want and then save it.
          newCW.Workflow = newWFH.Serialize();
          ChangeWorkflowService.Save(newCW);

          foreach (var changeId in changeIds)
          {
            ChangeService.UpdateCurrentWorkflowIdentifier(new Change(changeId), new ChangeWorkflow(newCW.Identifier));
          }
        }
        else
        {
          if (childitem.ChangeId > 0)
          {
            ChangeService.UpdateCurrentWorkflowIdentifier(new Change(childitem.ChangeId), new ChangeWorkflow());
          }
        }

        // Create a separate audit history entry for the change this operation touches
        // so its in its own history log.
        if (childitem.ChangeId > 0)
        {
          var c = ChangeService.Get(childitem.ChangeId, cls);

          ahs.AppendFormat(REMOVE_CHANGE_RELATIONSHIP,
                           ChangeService.GetChangeLink(c));
          ahs.Append(Environment.NewLine);

          // Create the audit history entry.
          var cah = new ChangeAuditHistory();
          cah.ChangeNumber = c.Number;
          cah.CreatedDate = ahd;
          cah.Entry = String.Format(REMOVE_CHANGE_RELATIONSHIP,
                                    ChangeService.GetChangeLink(this.CurrentChange));
          cah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

          ChangeAuditHistoryService.Save(cah);
        }
      }

      // Clear the item's child items
      wfi.ChildItems.Clear();

      // wfi.ChildItems is cleared only once the loop over it is done, since changing a List during
      // foreach makes the enumerator throw.
      ah.Entry = ahs.ToString().Trim();
      ChangeAuditHistoryService.Save(ah);

      // Check if we actually still have a hierarchy due to the fact that children below the item have been
      // removed
      if (wfh.Items[0].ChildItems.Count > 0)
      {
        // Remove any invalid dependancies
        ChangeWorkflowService.RemoveInvalidDependancies(wfh.Items, wfh);

        // Now serialize the newly shrunk workflow and save it.
        cw.Workflow = wfh.Serialize();
        // The root still has children, so the shrunk hierarchy is saved over the old workflow.
        ChangeWorkflowService.Save(cw);
      }
      else
      {
        // No more children, remove the workflow entirely and unlink it from this change.
        ChangeService.UpdateCurrentWorkflowIdentifier(new Change(this.CurrentChange.Identifier),
                                                      new ChangeWorkflow());
        // Nothing is left under the root, so the current change is unlinked before its workflow is
        // deleted.
        this.CurrentChange.Workflow = new ChangeWorkflow();
        uxHiddenField_WorkflowHierarchyId.Value = "";
        ChangeWorkflowService.Delete(cw);
      }
    }

    /// <summary>
    /// Removes the current change together with its children from the hierarchy
    /// and places them in a workflow of their own.
    /// </summary>
    private void RemoveCurrentChangeAndChildrenFromHierarchy()
    {
      // Get the current change workflow hierarchy that the current change is tied to.
      var wfh = new ChangeWorkflowHierarchy();
      wfh = this.CurrentChange.Workflow.WorkflowHierarchy;

      // Get the object to update it with
      var cw = new ChangeWorkflow(this.CurrentChange.Workflow.Identifier, this.CurrentChange.LoadSpan.Workflow);

      // Load only the change number for this change.
      var cls = new ChangeLoadSpan(false);
      cls.Number.Load = true;

      // Set a date for all audit history entries to use
      var ahd = DateTime.Now;

      // Get the item for the change we want to manage.
      var wfi = wfh.FindItem(ChangeWorkflowService.FindItemForChange(wfh.Items,
                                                                     this.CurrentChange.Identifier));

      // Get the item's parent item
      var pwfi = wfh.FindItem(ChangeWorkflowService.FindParentItemForChange(wfh.Items, wfi));

      // First remove the item with all its children
      ChangeWorkflowService.RemoveWorkflowItem(this.CurrentChange.Identifier, wfh.Items);

      // Load the parent change if there was a parent item tied to a change.
      Change pc = new Change();
      // The parent item was looked up before RemoveWorkflowItem took the subtree out, since after
      // that the current change can no longer be found in wfh to locate its parent.
      if (pwfi != null && pwfi.ChangeId > 0)
      {
        pc = ChangeService.Get(pwfi.ChangeId, cls);
      }

      // Check for and remove inValid dependancies now
      ChangeWorkflowService.RemoveInvalidDependancies(wfh.Items, wfh);

      // Sometimes this might be the only thing in the hierarchy, a change and its children
      // were the whole hierarchy so we need to determine if we actually have some crap still stored in the hierarchy
      // or not. If we don't then we want them to be totally removed.
      if (wfh.Items[0].ChildItems.Count > 0)
      {
        // Update the workflow and save it.
        cw.Workflow = wfh.Serialize();
        // Children remain under the root, so the old workflow is kept without the moved subtree;
        // otherwise it is deleted and pc is unlinked from it.
        ChangeWorkflowService.Save(cw);
      }
      else
      {
        // Updated the workflow for the parent change to an empty workflow object
        // so its not included.
        ChangeService.UpdateCurrentWorkflowIdentifier(new Change(pc.Identifier),
                                                      new ChangeWorkflow());

        // Delete the workflow since it had no more items left
        ChangeWorkflowService.Delete(cw);
      }

      // Create a new workflow
      var nw = new ChangeWorkflow();
      // wfi still holds its whole subtree after RemoveWorkflowItem, so it becomes the root of the
      // new hierarchy as it is.
      var nwfh = new ChangeWorkflowHierarchy();

      // Put all the children of the work item in a list so we can update them all later
      var changeIds = new List<Int32>();
      // FindChangesForHierarchy is given only wfi's children, so the current change's own id is
      // added here; every id in this list is then linked to the new workflow.
      changeIds.Add(this.CurrentChange.Identifier);
      ChangeWorkflowService.FindChangesForHierarchy(changeIds, wfi.ChildItems);

      // Add the work item and children to the newly created hierarchy.
      nwfh.Items.Add(wfi);

      // Load the new hierarchoy into the workflow object
      nw.Workflow = nwfh.Serialize();

      // Save the new workflow object
      ChangeWorkflowService.Save(nw);

      // Update all of the changes
      foreach (var changeId in changeIds)
      {
        // nw.Identifier is read only after Save, so every change points at the stored workflow.
        ChangeService.UpdateCurrentWorkflowIdentifier(new Change(changeId), new ChangeWorkflow(nw.Identifier));
      }

      // Create audit history entries for removing the child from its parent
      // one for the child will not be made if currentchange simply does not have a parent at all according to the database
      if (!pc.IsNew)
      {
        // Both sides are logged only when a parent change exists. The current change's entry names
        // the parent, and the parent's entry names the current change.
        var pcah = new ChangeAuditHistory();
        pcah.ChangeNumber = this.CurrentChange.Number;
        pcah.CreatedDate = ahd;
        pcah.Entry = String.Format(REMOVE_CHANGE_RELATIONSHIP,
                                   ChangeService.GetChangeLink(pc));
        pcah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

        ChangeAuditHistoryService.Save(pcah);

        var ccah = new ChangeAuditHistory();
        ccah.ChangeNumber = pc.Number;
        ccah.CreatedDate = ahd;
        ccah.Entry = String.Format(REMOVE_CHANGE_RELATIONSHIP,
                                   ChangeService.GetChangeLink(this.CurrentChange));
        ccah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

        ChangeAuditHistoryService.Save(ccah);
      }

      // Now link the current change to the new workflow for it
      this.CurrentChange.Workflow = new ChangeWorkflow(nw.Identifier);
      // The page now carries the new workflow's id; the other removals empty this field instead.
      this.uxHiddenField_WorkflowHierarchyId.Value = nw.Identifier.ToString();
    }

    /// <summary>
    /// Check the items to see if all child changes are closed.
    /// </summary>
    /// <param name="items">List of items to look through.</param>
    /// <returns>True if child changes are closed in each child of passed in items, false if not.</returns>
    private bool ChildChangesAreClosed(List<WorkflowItem> items)
    {
      foreach (var item in items)
      {
        // An item with ChangeId 0 holds no change, and a completed item counts as closed. Both are
        // passed through so their children are still checked, and the first open change ends the
        // walk with false.
        if (item.ChangeId == 0 || item.ItemCompleted)
        {
          var ret = ChildChangesAreClosed(item.ChildItems);
          if (!ret)
          {
            return ret;
          }
        }
        else
        {
          return false;
        }
      }

      // An empty list gives true, as does any branch with no open change.
      return true;
    }

    /// <summary>
    /// Check the items to see if all child changes are closed.
    /// </summary>
    /// <param name="items">List of items to look through.</param>
    /// <returns>True if child changes are closed in each child of passed in items, false if not.</returns>
    private bool ChildTemplateChangesAreClosed(List<WorkflowItem> items)
    {
      foreach (var item in items)
      {
        // This is the same walk as ChildChangesAreClosed, but an item with TemplateId 0 is also
        // passed through. Only an open item with a nonzero TemplateId makes the result false.
        if (item.ChangeId == 0 || item.ItemCompleted || item.TemplateId == 0)
        {
          var ret = ChildTemplateChangesAreClosed(item.ChildItems);
          if (!ret)
          {
            return ret;
          }
        }
        else
        {
          return false;
        }
      }

      return true;
    }

    #endregion Change Workflow Handlers

    #region User Controls for this page

    #region Event Handlers for the Category User Control

    protected void uxHiddenField_CategoryId_ValueChanged(object sender, Fenvolia.Common.userControls.CategorySelectionChangedEventArgs e)
    {
      var cls = new CategoryLoadSpan(false);
      cls.CallScript.Load = true;
      cls.Entry.Load = true;
      cls.GroupsWithAccess.Load = true;
      cls.GroupsWithAccess.GroupType.Load = true;
      cls.Parent.GroupsWithAccess.Load = true;
      cls.Parent.GroupsWithAccess.GroupType.Load = true;
      cls.Parent.Load = true;
      cls.ServiceLevelAgreement.Name.Load = true;

      this.CurrentChange.Category = new Category(e.SelectedCategoryID, cls);

      // LoadEffectiveSla runs after the new category is set and before EffectiveSla is handed to
      // uxAssigneeInfo.
      this.LoadEffectiveSla();

      this.uxAssigneeInfo.ServiceLevelAgreement = CurrentChange.EffectiveSla;
      this.uxAssigneeInfo.Category = this.CurrentChange.Category;
      // The route tree is cleared whenever the category changes.
      this.uxAssigneeInfo.ClearRouteTree();
    }

    #endregion

    #region Event Handlers for the Customer User Control

    protected void uxHiddenField_CustomerId_ValueChanged(object sender, EventArgs e)
    {
      this.LoadCustomerFieldValues();
      
      this.LoadEffectiveSla();
      this.uxAssigneeInfo.ServiceLevelAgreement = this.CurrentChange.EffectiveSla;

      // A new service contract is only offered when contracts are in use globally and for changes.
      if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithChanges)
      {
        // ScriptManager.RegisterStartupScript also runs the script after a partial postback. The
        // key allows one registration of this script per request, and the work item type is passed
        // as its int value.
        ScriptManager.RegisterStartupScript(Page,
                                            GetType(),
                                            "handleServiceContractSelectionJS",
                                            string.Format("javascript:WorkItem.selectNewServiceContract({0});", 
                                            Fenvolia.cSupport.Entities.EntityTypes.Change),
                                            true);
      }

      if (SysConfig.Global.OthersToNotifyEnabled)
      {
        uxOthersToNotify_Change.BindGrid();
      }
    }

    #endregion

    #region Event Handlers for the Company User Control

    protected void uxHiddenField_CompanyId_ValueChanged(object sender, EventArgs e)
    {
      this.LoadCustomerFieldValues();
      
      this.LoadEffectiveSla();
      this.uxAssigneeInfo.ServiceLevelAgreement = this.CurrentChange.EffectiveSla;

      if (SysConfig.Global.OthersToNotifyEnabled)
      {
        uxOthersToNotify_Change.BindGrid();
      }
    }

    #endregion

    #endregion
  } // End Class ChangePage
} // End Namespace Fenvolia.cSupport.Web.UI.ChangePages

/*
 * Handles persistence of ChangeWorkflow records and provides recursive helpers that search and
 * edit a tree of WorkflowItem objects. Get, GetByGuid, GetByChangeId, Save and Delete each open
 * their own ChangeWorkflowProvider for a single call. The tree helpers walk lists of WorkflowItem
 * depth-first through ChildItems, treat a ChangeId of 0 as an item with no change (a stub), and
 * report a missing match as Guid.Empty. The removal helpers change the lists they are given in
 * place, so callers see the edited tree through the same objects they passed in.
 */
namespace Fenvolia.cSupport.Services
{
    using System;
    using System.Collections.Generic;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers;
    using Fenvolia.cSupport.Services.Exceptions;
    using Fenvolia.Exceptions;

    public class ChangeWorkflowService : ServiceBase
    {
        #region Constructors
        private ChangeWorkflowService()
        {

        }
        #endregion

        public static ChangeWorkflow Get(int identifier,
            ChangeWorkflowLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ChangeWorkflow result = null;
            using (ChangeWorkflowProvider provider = new ChangeWorkflowProvider())
            {
                result = provider.Get(identifier, loadSpan);
            }

            return result;
        }

        public static ChangeWorkflow GetByGuid(Guid guid, ChangeWorkflowLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            ChangeWorkflow result = null;
            using (ChangeWorkflowProvider provider = new ChangeWorkflowProvider())
            {
                result = provider.GetByGuid(guid, loadSpan);
            }

            return result;
        }

        #region Public methods
        internal static void Fill(ChangeWorkflow changeWorkflow)
        {
            ValidateEntity(changeWorkflow, "changeWorkflow");

            if (changeWorkflow.LoadSpan.LoadProperties != true) { return; }

            using (ChangeWorkflowProvider provider = new ChangeWorkflowProvider())
            {
                provider.Fill(changeWorkflow);
            }
        }

        public static void Save(ChangeWorkflow changeWorkflow)
        {
            ValidateEntity(changeWorkflow, "changeWorkflow", false);

            if (changeWorkflow.LoadSpan.IsDirty == false) { return; }

            #region Validate

            if (changeWorkflow.IsNew)
            {
                if (changeWorkflow.LoadSpan.Workflow.State != LoadSpanState.Dirty)
                { throw new ArgumentException(Fenvolia.cSupport.Services.Properties.Resources.NoValueForRequiredField, "changeWorkflow.Workflow"); }
            }
            #endregion

            using (ChangeWorkflowProvider provider = new ChangeWorkflowProvider())
            {
                if (changeWorkflow.IsNew)
                {
                    provider.Insert(changeWorkflow);

                }
                else
                {
                    provider.Update(changeWorkflow);
                }
            }

            UpdateDirtyLoadSpanStatuses(changeWorkflow.LoadSpan);
        }

        public static new void Delete(ChangeWorkflow changeWorkflow)
        {
            ValidateEntity(changeWorkflow, "changeWorkflow");

            using (ChangeWorkflowProvider provider = new ChangeWorkflowProvider())
            {
                provider.Delete(changeWorkflow);
            }
        }


        /// <summary>
        /// Unlike Get, the change identifier here is not passed through ValidateIdentifier; only
        /// the span is checked.
        /// </summary>
        public static ChangeWorkflow GetByChangeId(int identifier,
            ChangeWorkflowLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            ChangeWorkflow result = null;
            using (ChangeWorkflowProvider provider = new ChangeWorkflowProvider())
            {
                result = provider.GetByChangeId(identifier, loadSpan);
            }

            return result;
        }

        /// <summary>
        /// changesToUpdate is an accumulator owned by the caller. Ids are appended in depth-first
        /// pre-order, stub ids of 0 are skipped, and an id already present is not added again.
        /// Example: items [A(5) -&gt; [B(0) -&gt; [C(5), D(7)]]] appends 5, then 7, to an empty
        /// list.
        /// </summary>
        public static void FindChangesForHierarchy(List<int> changesToUpdate, List<WorkflowItem> items)
        {
            foreach (WorkflowItem item in items)
            {
                if (item.ChangeId != 0 && !changesToUpdate.Contains(item.ChangeId))
                    changesToUpdate.Add(item.ChangeId);
                ChangeWorkflowService.FindChangesForHierarchy(changesToUpdate, item.ChildItems);
            }
        }

        /// <summary>
        /// Returns the Guid of the first item in depth-first pre-order whose ChangeId matches, or
        /// Guid.Empty when none does. Because stubs have ChangeId 0, passing 0 returns the first
        /// stub found.
        /// </summary>
        public static Guid FindItemForChange(List<WorkflowItem> items, int changeId)
        {
            foreach (WorkflowItem item in items)
            {
                if (item.ChangeId == changeId)
                {
                    return item.Guid;
                }
                else
                {
                    Guid guidOfItemToReturn = ChangeWorkflowService.FindItemForChange(item.ChildItems, changeId);
                    // An empty result from a subtree means no match there, so the search moves on
                    // to the next sibling.
                    if (guidOfItemToReturn != Guid.Empty)
                    {
                        return guidOfItemToReturn;
                    }
                }
            }
            // the item wasn't found
            return new Guid();
        }

        /// <summary>
        /// Finds the item whose ChildItems list contains childItem, with List.Contains deciding by
        /// Equals, and returns that parent's Guid. A childItem that sits directly in items has no
        /// parent in this tree, so the result is Guid.Empty.
        /// </summary>
        public static Guid FindParentItemForChange(List<WorkflowItem> items, WorkflowItem childItem)
        {
            foreach (WorkflowItem item in items)
            {
                if (item.ChildItems.Contains(childItem))
                {
                    return item.Guid;
                }
                else
                {
                    Guid parentGuid = ChangeWorkflowService.FindParentItemForChange(item.ChildItems, childItem);
                    if (parentGuid != Guid.Empty)
                    {
                        return parentGuid;
                    }
                }
            }
            // the item wasn't found
            return new Guid();
        }

        /// <summary>
        /// After a match, the method returns from that level at once, which also keeps the foreach
        /// from continuing over the list it just changed. For a non-matching item, its subtree is
        /// searched and the loop carries on to the next sibling, so matches in separate subtrees
        /// may all be removed. A removed item's children go with it.
        /// </summary>
        public static void RemoveWorkflowItem(int changeId, List<WorkflowItem> items)
        {
            foreach (WorkflowItem item in items)
            {
                if (item.ChangeId == changeId)
                {
                    items.Remove(item);
                    return;
                }
                else
                {
                    ChangeWorkflowService.RemoveWorkflowItem(changeId, item.ChildItems);
                }

            }
        }

        /// <summary>
        /// Removes a workflow item from a collection
        /// Any child items that are also in the collection are adopted by the parent
        /// </summary>
        public static void RemoveWorkflowItemKeepChildren(List<WorkflowItem> items, WorkflowItem parentItem, int changeId)
        {
            foreach (WorkflowItem item in items)
            {
                if (item.ChangeId == changeId)
                {
                    // The removed item's children are appended after parentItem's existing
                    // children. Below the top level, parentItem.ChildItems is the same list as
                    // items, so the children move up to the removed item's level. Example:
                    // removing B from A's children [B -> [C, D], E] leaves A with [E, C, D].
                    parentItem.ChildItems.AddRange(item.ChildItems);
                    // Returning straight after Remove ends the enumeration before it can step over
                    // the changed list.
                    items.Remove(item);
                    return;
                }
                else
                {
                    ChangeWorkflowService.RemoveWorkflowItemKeepChildren(item.ChildItems, item, changeId);
                }
            }
        }

        /// <summary>
        /// Removes a workflow item from a collection
        /// Any child items that are also in the collection are adopted by the parent
        /// </summary>
        public static void RemoveWorkflowItemKeepChildren(List<WorkflowItem> items, WorkflowItem parentItem, Guid guidOfItemToRemove)
        {
            foreach (WorkflowItem item in items)
            {
                // The adoption works as in the ChangeId overload but matches on Guid, so a single
                // stub with ChangeId 0 can be removed on its own.
                if (item.Guid == guidOfItemToRemove)
                {
                    parentItem.ChildItems.AddRange(item.ChildItems);
                    items.Remove(item);
                    return;
                }
                else
                {
                    ChangeWorkflowService.RemoveWorkflowItemKeepChildren(item.ChildItems, item, guidOfItemToRemove);
                }
            }
        }

        /// <summary>
        /// Removes any dependencies that point to items which no longer exist in the current hierarchy
        /// </summary>
        public static void RemoveInvalidDependancies(List<WorkflowItem> items, ChangeWorkflowHierarchy hierarchy)
        {
            foreach (WorkflowItem item in items)
            {
                // A dependency is cleared to Guid.Empty only when hierarchy.FindItem no longer
                // finds its target. An empty dependency is left alone, and the walk covers every
                // descendant.
                if (item.DependsUponWorkflowItemGuid != Guid.Empty && hierarchy.FindItem(item.DependsUponWorkflowItemGuid) == null)
                    item.DependsUponWorkflowItemGuid = Guid.Empty;
                ChangeWorkflowService.RemoveInvalidDependancies(item.ChildItems, hierarchy);
            }
        }

        /// <summary>
        /// Removes the stub items (items without a change) below the given item.
        /// Non-stub children of a removed stub are adopted by the given item.
        /// </summary>
        public static void RemoveStubs(WorkflowItem currentItem)
        {
            List<WorkflowItem> itemsToRemove = new List<WorkflowItem>();

            // A stub can have children that are not stubs.  This list is used so that
            // those children can be re-parented (adopted) by a non-stub item.
            List<WorkflowItem> nonStubDescendants = new List<WorkflowItem>();

            // Children are handled bottom-up: each child's own stubs are removed first, so the
            // children a stub hands up are already free of stubs. currentItem itself is never
            // removed, even when it is a stub.
            foreach (WorkflowItem item in currentItem.ChildItems)
            {
                // first remove all descendants that are stubs
                RemoveStubs(item);

                // any stub meeting the following logic must be removed
                if (item.ChangeId == 0)
                {
                    // Example: A -> [S -> [B, S2 -> [C]]], where S and S2 are stubs. The inner
                    // call turns S into S -> [B, C]; then S is removed here and A ends with [B,
                    // C].
                    nonStubDescendants.AddRange(item.ChildItems);
                    itemsToRemove.Add(item);
                }
            }

            // remove any stubs
            foreach (WorkflowItem itemToRemove in itemsToRemove)
            {
                // Removal waits until the loop over ChildItems has ended, because changing a
                // List<T> during its foreach makes the enumerator throw InvalidOperationException.
                currentItem.ChildItems.Remove(itemToRemove);
            }

            // re-parent (adopt) any non-stub descendants
            foreach (WorkflowItem descendant in nonStubDescendants)
            {
                // Adopted items are appended at the end, so they follow the surviving children
                // instead of taking the removed stub's position.
                currentItem.ChildItems.Add(descendant);
            }
        }
        #endregion
    }
}

/*
 * Reads, completes, saves and deletes WorkflowApprovalCycle records. Get and Fill also load two
 * child collections, approvers and history entries, by querying for rows that point back at the
 * cycle's identifier. Each static method opens its own WorkflowApprovalCycleProvider in a using
 * block. Get fills the related ApprovalCycle and then loads any collection whose span asks for it.
 * Fill, the internal hook for other services, reads properties and collections only when the
 * cycle's span asks for properties. Save writes the cycle first, then checks the two collection
 * spans, and last updates the dirty statuses.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Implements member functions for manipulating application objects.
    /// </summary>
    public class WorkflowApprovalCycleService : ServiceBase
    {
        // Declare constructor with no parameters so that it can't be instantiated.
        private WorkflowApprovalCycleService()
        {
        }

        /// <summary>
        /// Gets an application object.
        /// </summary>
        /// <param name="identifier">The object database identifier to retrieve.</param>
        /// <param name="loadSpan">The load span of the object to retrieve.</param>
        /// <returns>The application object.</returns>
        public static WorkflowApprovalCycle Get(int identifier, WorkflowApprovalCycleLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            // Both checks run before a provider exists, so a rejected argument does no database
            // work.
            ValidateLoadSpan(loadSpan, "loadSpan");

            WorkflowApprovalCycle workflowApprovalCycle = null;

            using (WorkflowApprovalCycleProvider provider = new WorkflowApprovalCycleProvider())
            {
                // The provider uses the span to decide which related objects are attached and how
                // they are marked. The checks and collection loads below read those marks.
                workflowApprovalCycle = provider.Get(identifier, loadSpan);
            }

            // The approval cycle is filled only if it was loaded, is not new (new records have no
            // stored row, because Save inserts them) and its span asks for properties.
            if (workflowApprovalCycle.LoadSpan.ApprovalCycle.State == LoadSpanState.Loaded && !workflowApprovalCycle.ApprovalCycle.IsNew && workflowApprovalCycle.LoadSpan.ApprovalCycle.LoadProperties)
            {
                ApprovalCycleService.Fill(workflowApprovalCycle.ApprovalCycle);
            }

            // In Get this depends only on the Load flag, not on LoadProperties, unlike in Fill.
            if (workflowApprovalCycle.LoadSpan.Approvers.Load)
            {
                EntityQuery searchQuery0 = new EntityQuery();
                // The filter matches approvers whose WorkflowApprovalCycle link has this cycle's
                // identifier. For example, a cycle with Identifier 42 yields the approvers of
                // cycle 42.
                searchQuery0.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("WorkflowApprovalCycle.Identifier", EntityQuery.SearchFilterCondition.Is, workflowApprovalCycle.Identifier));

                // SetLoadingStatus(true) and SetLoadingStatus(false) enclose the assignment, and
                // there is no try/finally. If the collection query throws, the second call is
                // never reached and the status stays true.
                workflowApprovalCycle.SetLoadingStatus(true);
                // The Approvers span is passed on, so the span the caller nested under Approvers
                // decides how much of each approver is loaded.
                workflowApprovalCycle.Approvers = WorkflowCycleApproverCollectionService.Get(searchQuery0, workflowApprovalCycle.LoadSpan.Approvers);
                workflowApprovalCycle.SetLoadingStatus(false);
            }

            if (workflowApprovalCycle.LoadSpan.WorkflowApprovalCycleHistoryEntries.Load)
            {
                EntityQuery searchQuery1 = new EntityQuery();
                // This uses the same filter shape as the approvers query, so history entries are
                // matched by the cycle identifier they point to.
                searchQuery1.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("WorkflowApprovalCycle.Identifier", EntityQuery.SearchFilterCondition.Is, workflowApprovalCycle.Identifier));

                workflowApprovalCycle.SetLoadingStatus(true);
                workflowApprovalCycle.WorkflowApprovalCycleHistoryEntries = WorkflowApprovalCycleHistoryCollectionService.Get(searchQuery1, workflowApprovalCycle.LoadSpan.WorkflowApprovalCycleHistoryEntries);
                workflowApprovalCycle.SetLoadingStatus(false);
            }

            // Both collections are loaded after the provider is disposed, so each one runs its own
            // query through its collection service.
            return workflowApprovalCycle;
        }

        /// <summary>
        /// Fills properties of an application object.
        /// </summary>
        /// <param name="workflowApprovalCycle">The application object to complete.</param>
        internal static void Fill(WorkflowApprovalCycle workflowApprovalCycle)
        {
            ValidateEntity(workflowApprovalCycle, "workflowApprovalCycle");

            // When LoadProperties is false, the properties and both collections are skipped, even
            // if a collection span has Load set.
            if (workflowApprovalCycle.LoadSpan.LoadProperties)
            {
                using (WorkflowApprovalCycleProvider provider = new WorkflowApprovalCycleProvider())
                {
                    provider.Fill(workflowApprovalCycle);
                }

                // A collection whose span is Dirty is not reloaded. Reloading would replace the
                // in-memory collection and lose edits that Save has not written yet.
                if (workflowApprovalCycle.LoadSpan.Approvers.Load && workflowApprovalCycle.LoadSpan.Approvers.State != LoadSpanState.Dirty)
                {
                    EntityQuery searchQuery0 = new EntityQuery();
                    // The query uses this cycle's identifier, which provider.Fill above has just
                    // read or kept.
                    searchQuery0.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("WorkflowApprovalCycle.Identifier", EntityQuery.SearchFilterCondition.Is, workflowApprovalCycle.Identifier));
                    
                    workflowApprovalCycle.SetLoadingStatus(true);
                    workflowApprovalCycle.Approvers = WorkflowCycleApproverCollectionService.Get(searchQuery0, workflowApprovalCycle.LoadSpan.Approvers);
                    workflowApprovalCycle.SetLoadingStatus(false);
                }
                // This follows the same rule as the approvers, so dirty history entries survive a
                // Fill.
                if (workflowApprovalCycle.LoadSpan.WorkflowApprovalCycleHistoryEntries.Load && workflowApprovalCycle.LoadSpan.WorkflowApprovalCycleHistoryEntries.State != LoadSpanState.Dirty)
                {
                    EntityQuery searchQuery1 = new EntityQuery();
                    searchQuery1.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("WorkflowApprovalCycle.Identifier", EntityQuery.SearchFilterCondition.Is, workflowApprovalCycle.Identifier));
                    
                    workflowApprovalCycle.SetLoadingStatus(true);
                    workflowApprovalCycle.WorkflowApprovalCycleHistoryEntries = WorkflowApprovalCycleHistoryCollectionService.Get(searchQuery1, workflowApprovalCycle.LoadSpan.WorkflowApprovalCycleHistoryEntries);
                    workflowApprovalCycle.SetLoadingStatus(false);
                }
            }
        }

        /// <summary>
        /// Saves an application object.
        /// </summary>
        /// <param name="workflowApprovalCycle">The application object to save.</param>
        public static void Save(WorkflowApprovalCycle workflowApprovalCycle)
        {
            ValidateEntity(workflowApprovalCycle, "workflowApprovalCycle", false);

            // When the span reports no changes, nothing is written and neither collection is
            // examined.
            if (!workflowApprovalCycle.LoadSpan.IsDirty)
            {
                return;
            }

            using (WorkflowApprovalCycleProvider provider = new WorkflowApprovalCycleProvider())
            {
                // IsNew chooses Insert for a cycle with no stored row and Update for one that has
                // a row.
                if (workflowApprovalCycle.IsNew)
                {
                    provider.Insert(workflowApprovalCycle);
                }
                else
                {
                    provider.Update(workflowApprovalCycle);
                }
            }

            if (workflowApprovalCycle.LoadSpan.Approvers.State == LoadSpanState.Dirty)
            {
                SaveApprovers(workflowApprovalCycle);
            }
            if (workflowApprovalCycle.LoadSpan.WorkflowApprovalCycleHistoryEntries.State == LoadSpanState.Dirty)
            {
                SaveWorkflowApprovalCycleHistoryEntries(workflowApprovalCycle);
            }

            // This runs last, after the cycle write and both collection checks. If any of those
            // steps throws, the dirty marks remain for a later Save.
            UpdateDirtyLoadSpanStatuses(workflowApprovalCycle.LoadSpan);
        }

        private static void SaveApprovers(WorkflowApprovalCycle workflowApprovalCycle)
        {
        }
        private static void SaveWorkflowApprovalCycleHistoryEntries(WorkflowApprovalCycle workflowApprovalCycle)
        {
        }

        /// <summary>
        /// Deletes an application object.
        /// </summary>
        /// <param name="workflowApprovalCycle">The application object to delete.</param>
        public static void Delete(WorkflowApprovalCycle workflowApprovalCycle)
        {
            ValidateEntity(workflowApprovalCycle, "workflowApprovalCycle");

            using (WorkflowApprovalCycleProvider provider = new WorkflowApprovalCycleProvider())
            {
                // Only the cycle is passed to the provider, and its approvers and history entries
                // are not deleted here.
                provider.Delete(workflowApprovalCycle);
            }
        }
    }
}

/*
 * Reads, completes, saves and deletes WorkflowCycleApprover records and loads each approver's
 * history entries as a child collection. Each static method opens a WorkflowCycleApproverProvider
 * in a using block. Get loads the approver with the caller's span and fills three related records:
 * its workflow approval cycle, its customer and its support representative (Rep). It then loads
 * the history entries by querying for entries that point back at the approver's identifier. Fill
 * does the same for approvers nested in other results, but only when properties are requested.
 * Save writes the approver, then checks the history span, then updates the dirty statuses.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Implements member functions for manipulating application objects.
    /// </summary>
    public class WorkflowCycleApproverService : ServiceBase
    {
        // Declare constructor with no parameters so that it can't be instantiated.
        private WorkflowCycleApproverService()
        {
        }

        /// <summary>
        /// Gets an application object.
        /// </summary>
        /// <param name="identifier">The object database identifier to retrieve.</param>
        /// <param name="loadSpan">The load span of the object to retrieve.</param>
        /// <returns>The application object.</returns>
        public static WorkflowCycleApprover Get(int identifier, WorkflowCycleApproverLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            // The checks run before a provider is created, so a rejected argument does no database
            // work.
            ValidateLoadSpan(loadSpan, "loadSpan");

            WorkflowCycleApprover workflowCycleApprover = null;

            using (WorkflowCycleApproverProvider provider = new WorkflowCycleApproverProvider())
            {
                // The provider uses the span to decide which related objects are attached and
                // marked Loaded, and the three checks below read those marks.
                workflowCycleApprover = provider.Get(identifier, loadSpan);
            }

            // WorkflowApprovalCycleService.Fill can load that cycle's approvers again, so how deep
            // this goes depends on the span attached to the cycle.
            if (workflowCycleApprover.LoadSpan.WorkflowApprovalCycle.State == LoadSpanState.Loaded && !workflowCycleApprover.WorkflowApprovalCycle.IsNew && workflowCycleApprover.LoadSpan.WorkflowApprovalCycle.LoadProperties)
            {
                WorkflowApprovalCycleService.Fill(workflowCycleApprover.WorkflowApprovalCycle);
            }
            // Like the other two relations, the customer is filled only when it is Loaded, not new
            // (new records have no stored row, since Save inserts them) and its span asks for
            // properties.
            if (workflowCycleApprover.LoadSpan.Customer.State == LoadSpanState.Loaded && !workflowCycleApprover.Customer.IsNew && workflowCycleApprover.LoadSpan.Customer.LoadProperties)
            {
                CustomerService.Fill(workflowCycleApprover.Customer);
            }
            if (workflowCycleApprover.LoadSpan.Rep.State == LoadSpanState.Loaded && !workflowCycleApprover.Rep.IsNew && workflowCycleApprover.LoadSpan.Rep.LoadProperties)
            {
                // The Rep relation is filled by SupportRepresentativeService, so the relation's
                // name does not match its service's name.
                SupportRepresentativeService.Fill(workflowCycleApprover.Rep);
            }

            // Get checks only the Load flag here, not LoadProperties or a Dirty state, unlike
            // Fill.
            if (workflowCycleApprover.LoadSpan.WorkflowCycleApproverHistoryEntries.Load)
            {
                EntityQuery searchQuery0 = new EntityQuery();
                // The filter matches history entries whose WorkflowCycleApprover link has this
                // approver's identifier. For example, approver 7 yields the history entries of
                // approver 7.
                searchQuery0.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("WorkflowCycleApprover.Identifier", EntityQuery.SearchFilterCondition.Is, workflowCycleApprover.Identifier));

                // The two SetLoadingStatus calls enclose the assignment without a try/finally. If
                // the collection query throws, the status stays true.
                workflowCycleApprover.SetLoadingStatus(true);
                workflowCycleApprover.WorkflowCycleApproverHistoryEntries = WorkflowCycleApproverHistoryCollectionService.Get(searchQuery0, workflowCycleApprover.LoadSpan.WorkflowCycleApproverHistoryEntries);
                workflowCycleApprover.SetLoadingStatus(false);
            }

            return workflowCycleApprover;
        }

        /// <summary>
        /// Fills properties of an application object.
        /// </summary>
        /// <param name="workflowCycleApprover">The application object to complete.</param>
        internal static void Fill(WorkflowCycleApprover workflowCycleApprover)
        {
            ValidateEntity(workflowCycleApprover, "workflowCycleApprover");

            // When the span asks for no properties, the properties and the history collection are
            // both skipped.
            if (workflowCycleApprover.LoadSpan.LoadProperties)
            {
                using (WorkflowCycleApproverProvider provider = new WorkflowCycleApproverProvider())
                {
                    provider.Fill(workflowCycleApprover);
                }

                // A Dirty collection is not reloaded. Replacing it would discard history edits
                // that Save has not written yet.
                if (workflowCycleApprover.LoadSpan.WorkflowCycleApproverHistoryEntries.Load && workflowCycleApprover.LoadSpan.WorkflowCycleApproverHistoryEntries.State != LoadSpanState.Dirty)
                {
                    EntityQuery searchQuery0 = new EntityQuery();
                    searchQuery0.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("WorkflowCycleApprover.Identifier", EntityQuery.SearchFilterCondition.Is, workflowCycleApprover.Identifier));
                    
                    workflowCycleApprover.SetLoadingStatus(true);
                    workflowCycleApprover.WorkflowCycleApproverHistoryEntries = WorkflowCycleApproverHistoryCollectionService.Get(searchQuery0, workflowCycleApprover.LoadSpan.WorkflowCycleApproverHistoryEntries);
                    workflowCycleApprover.SetLoadingStatus(false);
                }
            }
        }

        /// <summary>
        /// Saves an application object.
        /// </summary>
        /// <param name="workflowCycleApprover">The application object to save.</param>
        public static void Save(WorkflowCycleApprover workflowCycleApprover)
        {
            ValidateEntity(workflowCycleApprover, "workflowCycleApprover", false);

            // When the span reports no changes, nothing is written and the history span is not
            // examined.
            if (!workflowCycleApprover.LoadSpan.IsDirty)
            {
                return;
            }

            using (WorkflowCycleApproverProvider provider = new WorkflowCycleApproverProvider())
            {
                // IsNew chooses Insert for an approver with no stored row and Update for one that
                // has a row.
                if (workflowCycleApprover.IsNew)
                {
                    provider.Insert(workflowCycleApprover);
                }
                else
                {
                    provider.Update(workflowCycleApprover);
                }
            }

            if (workflowCycleApprover.LoadSpan.WorkflowCycleApproverHistoryEntries.State == LoadSpanState.Dirty)
            {
                SaveWorkflowCycleApproverHistoryEntries(workflowCycleApprover);
            }

            // This runs last, so if the write or the history step throws, the dirty marks remain
            // for a later Save.
            UpdateDirtyLoadSpanStatuses(workflowCycleApprover.LoadSpan);
        }

        private static void SaveWorkflowCycleApproverHistoryEntries(WorkflowCycleApprover workflowCycleApprover)
        {
        }

        /// <summary>
        /// Deletes an application object.
        /// </summary>
        /// <param name="workflowCycleApprover">The application object to delete.</param>
        public static void Delete(WorkflowCycleApprover workflowCycleApprover)
        {
            ValidateEntity(workflowCycleApprover, "workflowCycleApprover");

            using (WorkflowCycleApproverProvider provider = new WorkflowCycleApproverProvider())
            {
                // Only the approver is passed to the provider, and its history entries are not
                // deleted here.
                provider.Delete(workflowCycleApprover);
            }
        }
    }
}

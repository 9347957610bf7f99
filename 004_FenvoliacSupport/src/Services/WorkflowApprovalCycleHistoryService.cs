/*
 * Reads, completes, saves and deletes WorkflowApprovalCycleHistory records. Each static method
 * opens a WorkflowApprovalCycleHistoryProvider in a using block that disposes it when the call
 * ends. Get loads the history record with the caller's span and then fills up to four related
 * records: the workflow approval cycle and the incident, change and purchase approval history
 * entries. Each of these is filled through its own service's internal Fill. Save skips records
 * whose span reports no changes, chooses insert or update by IsNew, and then updates the span's
 * dirty statuses.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Implements member functions for manipulating application objects.
    /// </summary>
    public class WorkflowApprovalCycleHistoryService : ServiceBase
    {
        // Declare constructor with no parameters so that it can't be instantiated.
        private WorkflowApprovalCycleHistoryService()
        {
        }

        /// <summary>
        /// Gets an application object.
        /// </summary>
        /// <param name="identifier">The object database identifier to retrieve.</param>
        /// <param name="loadSpan">The load span of the object to retrieve.</param>
        /// <returns>The application object.</returns>
        public static WorkflowApprovalCycleHistory Get(int identifier, WorkflowApprovalCycleHistoryLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            // Validation comes before the provider is opened, so a rejected identifier or span
            // never reaches the database.
            ValidateLoadSpan(loadSpan, "loadSpan");

            WorkflowApprovalCycleHistory workflowApprovalCycleHistory = null;

            using (WorkflowApprovalCycleHistoryProvider provider = new WorkflowApprovalCycleHistoryProvider())
            {
                // The span given here controls which related objects are attached and marked
                // Loaded, and the four checks below depend on that.
                workflowApprovalCycleHistory = provider.Get(identifier, loadSpan);
            }

            // Each of the three conditions is needed. The relation must be Loaded so there is an
            // object to fill, not new so it has a stored row (Save inserts new ones), and asking
            // for properties.
            if (workflowApprovalCycleHistory.LoadSpan.WorkflowApprovalCycle.State == LoadSpanState.Loaded && !workflowApprovalCycleHistory.WorkflowApprovalCycle.IsNew && workflowApprovalCycleHistory.LoadSpan.WorkflowApprovalCycle.LoadProperties)
            {
                // WorkflowApprovalCycleService.Fill can also load that cycle's approvers and
                // history entries, depending on the span attached to the cycle, so a wide span
                // here can trigger more queries.
                WorkflowApprovalCycleService.Fill(workflowApprovalCycleHistory.WorkflowApprovalCycle);
            }
            if (workflowApprovalCycleHistory.LoadSpan.IncidentApprovalHistoryEntry.State == LoadSpanState.Loaded && !workflowApprovalCycleHistory.IncidentApprovalHistoryEntry.IsNew && workflowApprovalCycleHistory.LoadSpan.IncidentApprovalHistoryEntry.LoadProperties)
            {
                IncidentApprovalHistoryService.Fill(workflowApprovalCycleHistory.IncidentApprovalHistoryEntry);
            }
            if (workflowApprovalCycleHistory.LoadSpan.ChangeApprovalHistoryEntry.State == LoadSpanState.Loaded && !workflowApprovalCycleHistory.ChangeApprovalHistoryEntry.IsNew && workflowApprovalCycleHistory.LoadSpan.ChangeApprovalHistoryEntry.LoadProperties)
            {
                ChangeApprovalHistoryService.Fill(workflowApprovalCycleHistory.ChangeApprovalHistoryEntry);
            }
            if (workflowApprovalCycleHistory.LoadSpan.PurchaseApprovalHistoryEntry.State == LoadSpanState.Loaded && !workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry.IsNew && workflowApprovalCycleHistory.LoadSpan.PurchaseApprovalHistoryEntry.LoadProperties)
            {
                // The four fills are independent, and a relation that fails its check is returned
                // as the provider left it.
                PurchaseApprovalHistoryService.Fill(workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry);
            }

            return workflowApprovalCycleHistory;
        }

        /// <summary>
        /// Fills properties of an application object.
        /// </summary>
        /// <param name="workflowApprovalCycleHistory">The application object to complete.</param>
        internal static void Fill(WorkflowApprovalCycleHistory workflowApprovalCycleHistory)
        {
            ValidateEntity(workflowApprovalCycleHistory, "workflowApprovalCycleHistory");

            // When the span asks for no properties, no provider is opened and the record is left
            // untouched.
            if (workflowApprovalCycleHistory.LoadSpan.LoadProperties)
            {
                using (WorkflowApprovalCycleHistoryProvider provider = new WorkflowApprovalCycleHistoryProvider())
                {
                    provider.Fill(workflowApprovalCycleHistory);
                }
            }
        }

        /// <summary>
        /// Saves an application object.
        /// </summary>
        /// <param name="workflowApprovalCycleHistory">The application object to save.</param>
        public static void Save(WorkflowApprovalCycleHistory workflowApprovalCycleHistory)
        {
            ValidateEntity(workflowApprovalCycleHistory, "workflowApprovalCycleHistory", false);

            // A record with nothing dirty returns at once, with no database call and no change to
            // its span statuses.
            if (!workflowApprovalCycleHistory.LoadSpan.IsDirty)
            {
                return;
            }

            using (WorkflowApprovalCycleHistoryProvider provider = new WorkflowApprovalCycleHistoryProvider())
            {
                // A new record is inserted, and any other record is updated in place.
                if (workflowApprovalCycleHistory.IsNew)
                {
                    provider.Insert(workflowApprovalCycleHistory);
                }
                else
                {
                    provider.Update(workflowApprovalCycleHistory);
                }
            }

            // Clearing the dirty statuses comes after the write has returned. If Insert or Update
            // throws, the marks stay and a later Save still writes the changes.
            UpdateDirtyLoadSpanStatuses(workflowApprovalCycleHistory.LoadSpan);
        }

        /// <summary>
        /// Deletes an application object.
        /// </summary>
        /// <param name="workflowApprovalCycleHistory">The application object to delete.</param>
        public static void Delete(WorkflowApprovalCycleHistory workflowApprovalCycleHistory)
        {
            ValidateEntity(workflowApprovalCycleHistory, "workflowApprovalCycleHistory");

            using (WorkflowApprovalCycleHistoryProvider provider = new WorkflowApprovalCycleHistoryProvider())
            {
                // Only this record goes to the provider, and the related cycle and history entries
                // are not deleted here.
                provider.Delete(workflowApprovalCycleHistory);
            }
        }
    }
}

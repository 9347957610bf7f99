/*
 * Reads, completes, saves and deletes WorkflowCycleApproverHistory records through static methods.
 * Each method opens a WorkflowCycleApproverHistoryProvider in a using block, so the provider is
 * disposed when the call ends. Get loads the record with the caller's span and then fills up to
 * four related records through their services' internal Fill methods. These are the workflow cycle
 * approver and the incident, change and purchase approval history entries. Save writes only dirty
 * records, choosing insert or update by IsNew, and afterwards updates the span's dirty statuses.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Implements member functions for manipulating application objects.
    /// </summary>
    public class WorkflowCycleApproverHistoryService : ServiceBase
    {
        // Declare constructor with no parameters so that it can't be instantiated.
        private WorkflowCycleApproverHistoryService()
        {
        }

        /// <summary>
        /// Gets an application object.
        /// </summary>
        /// <param name="identifier">The object database identifier to retrieve.</param>
        /// <param name="loadSpan">The load span of the object to retrieve.</param>
        /// <returns>The application object.</returns>
        public static WorkflowCycleApproverHistory Get(int identifier, WorkflowCycleApproverHistoryLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            // The identifier and span are checked before any provider is opened, so a rejected
            // argument causes no database work.
            ValidateLoadSpan(loadSpan, "loadSpan");

            WorkflowCycleApproverHistory workflowCycleApproverHistory = null;

            using (WorkflowCycleApproverHistoryProvider provider = new WorkflowCycleApproverHistoryProvider())
            {
                // The span passed here decides which related objects are attached and marked
                // Loaded, and the fills below test exactly those marks.
                workflowCycleApproverHistory = provider.Get(identifier, loadSpan);
            }

            // Three conditions must all hold: the approver is Loaded, it is not new (a new one has
            // no stored row, since Save inserts it), and its span requests properties.
            if (workflowCycleApproverHistory.LoadSpan.WorkflowCycleApprover.State == LoadSpanState.Loaded && !workflowCycleApproverHistory.WorkflowCycleApprover.IsNew && workflowCycleApproverHistory.LoadSpan.WorkflowCycleApprover.LoadProperties)
            {
                // WorkflowCycleApproverService.Fill may also load that approver's own history
                // entries, depending on the span attached to the approver.
                WorkflowCycleApproverService.Fill(workflowCycleApproverHistory.WorkflowCycleApprover);
            }
            if (workflowCycleApproverHistory.LoadSpan.IncidentApprovalHistoryEntry.State == LoadSpanState.Loaded && !workflowCycleApproverHistory.IncidentApprovalHistoryEntry.IsNew && workflowCycleApproverHistory.LoadSpan.IncidentApprovalHistoryEntry.LoadProperties)
            {
                IncidentApprovalHistoryService.Fill(workflowCycleApproverHistory.IncidentApprovalHistoryEntry);
            }
            if (workflowCycleApproverHistory.LoadSpan.ChangeApprovalHistoryEntry.State == LoadSpanState.Loaded && !workflowCycleApproverHistory.ChangeApprovalHistoryEntry.IsNew && workflowCycleApproverHistory.LoadSpan.ChangeApprovalHistoryEntry.LoadProperties)
            {
                ChangeApprovalHistoryService.Fill(workflowCycleApproverHistory.ChangeApprovalHistoryEntry);
            }
            if (workflowCycleApproverHistory.LoadSpan.PurchaseApprovalHistoryEntry.State == LoadSpanState.Loaded && !workflowCycleApproverHistory.PurchaseApprovalHistoryEntry.IsNew && workflowCycleApproverHistory.LoadSpan.PurchaseApprovalHistoryEntry.LoadProperties)
            {
                // Each of the four checks stands alone, and a relation that fails one is returned
                // unchanged.
                PurchaseApprovalHistoryService.Fill(workflowCycleApproverHistory.PurchaseApprovalHistoryEntry);
            }

            return workflowCycleApproverHistory;
        }

        /// <summary>
        /// Fills properties of an application object.
        /// </summary>
        /// <param name="workflowCycleApproverHistory">The application object to complete.</param>
        internal static void Fill(WorkflowCycleApproverHistory workflowCycleApproverHistory)
        {
            ValidateEntity(workflowCycleApproverHistory, "workflowCycleApproverHistory");

            // When the span asks for no properties, no provider is opened and the record is not
            // changed.
            if (workflowCycleApproverHistory.LoadSpan.LoadProperties)
            {
                using (WorkflowCycleApproverHistoryProvider provider = new WorkflowCycleApproverHistoryProvider())
                {
                    provider.Fill(workflowCycleApproverHistory);
                }
            }
        }

        /// <summary>
        /// Saves an application object.
        /// </summary>
        /// <param name="workflowCycleApproverHistory">The application object to save.</param>
        public static void Save(WorkflowCycleApproverHistory workflowCycleApproverHistory)
        {
            ValidateEntity(workflowCycleApproverHistory, "workflowCycleApproverHistory", false);

            // An unchanged record returns here without a database call and with its span statuses
            // left as they are.
            if (!workflowCycleApproverHistory.LoadSpan.IsDirty)
            {
                return;
            }

            using (WorkflowCycleApproverHistoryProvider provider = new WorkflowCycleApproverHistoryProvider())
            {
                // A new record is inserted, and a stored one is updated.
                if (workflowCycleApproverHistory.IsNew)
                {
                    provider.Insert(workflowCycleApproverHistory);
                }
                else
                {
                    provider.Update(workflowCycleApproverHistory);
                }
            }

            // This is reached only after the write has returned. If Insert or Update throws, the
            // dirty marks stay and a later Save still sees the changes.
            UpdateDirtyLoadSpanStatuses(workflowCycleApproverHistory.LoadSpan);
        }

        /// <summary>
        /// Deletes an application object.
        /// </summary>
        /// <param name="workflowCycleApproverHistory">The application object to delete.</param>
        public static void Delete(WorkflowCycleApproverHistory workflowCycleApproverHistory)
        {
            ValidateEntity(workflowCycleApproverHistory, "workflowCycleApproverHistory");

            using (WorkflowCycleApproverHistoryProvider provider = new WorkflowCycleApproverHistoryProvider())
            {
                // Only this record goes to the provider, and none of its related entries is
                // deleted here.
                provider.Delete(workflowCycleApproverHistory);
            }
        }
    }
}

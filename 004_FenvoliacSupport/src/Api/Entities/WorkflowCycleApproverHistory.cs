/*
 * Builds a web service data-contract copy of a core workflow cycle approver history entity. The
 * identifier is always copied. Every other member is copied only when the entity's load span for
 * that member is requested or not in the NotLoaded state. A null member on the result can
 * therefore mean either that the value is empty or that it was never loaded.
 */
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{
    /// <summary>
    /// The namespace is part of the serialized contract, so clients built against it expect this
    /// exact value.
    /// </summary>
    [DataContract(Namespace = @"http://fenvolia.com/")]
    public class WorkflowCycleApproverHistory
    {
        [DataMember]
        public int Identifier { get; set; }

        [DataMember]
        public string Synopsis { get; set; }

        [DataMember]
        public WorkflowCycleApprover WorkflowCycleApprover { get; set; }

        [DataMember]
        public IncidentApprovalHistory IncidentApprovalHistoryEntry { get; set; }

        [DataMember]
        public ChangeApprovalHistory ChangeApprovalHistoryEntry { get; set; }

        [DataMember]
        public PurchaseApprovalHistory PurchaseApprovalHistoryEntry { get; set; }

        /// <summary>
        /// Converts a core Workflow Cycle Approver History entity to a web service entity.
        /// </summary>
        /// <param name="workflowCycleApproverHistoryEntity">workflow cycle approver history entity to Convert</param>
        public static explicit operator WorkflowCycleApproverHistory(Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory workflowCycleApproverHistoryEntity)
        {
            var workflowCycleApproverHistory = new WorkflowCycleApproverHistory();

            // The identifier has no load span and is copied unconditionally, even when nothing
            // else is loaded.
            workflowCycleApproverHistory.Identifier = workflowCycleApproverHistoryEntity.Identifier;
            
            // Example: if Load is false and State is NotLoaded, Synopsis stays null. If either
            // Load is true or State is anything else, the value is copied.
            if (workflowCycleApproverHistoryEntity.LoadSpan.Synopsis.Load || workflowCycleApproverHistoryEntity.LoadSpan.Synopsis.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                workflowCycleApproverHistory.Synopsis = workflowCycleApproverHistoryEntity.Synopsis;
            }

            if (workflowCycleApproverHistoryEntity.LoadSpan.WorkflowCycleApprover.Load || workflowCycleApproverHistoryEntity.LoadSpan.WorkflowCycleApprover.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                // The cast turns the core approver into the service-side type. It runs only inside
                // this guard, so unloaded related entities are not converted.
                workflowCycleApproverHistory.WorkflowCycleApprover = (WorkflowCycleApprover)workflowCycleApproverHistoryEntity.WorkflowCycleApprover;
            }

            if (workflowCycleApproverHistoryEntity.LoadSpan.IncidentApprovalHistoryEntry.Load || workflowCycleApproverHistoryEntity.LoadSpan.IncidentApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                workflowCycleApproverHistory.IncidentApprovalHistoryEntry = (IncidentApprovalHistory)workflowCycleApproverHistoryEntity.IncidentApprovalHistoryEntry;
            }

            if (workflowCycleApproverHistoryEntity.LoadSpan.ChangeApprovalHistoryEntry.Load || workflowCycleApproverHistoryEntity.LoadSpan.ChangeApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                workflowCycleApproverHistory.ChangeApprovalHistoryEntry = (ChangeApprovalHistory)workflowCycleApproverHistoryEntity.ChangeApprovalHistoryEntry;
            }

            if (workflowCycleApproverHistoryEntity.LoadSpan.PurchaseApprovalHistoryEntry.Load || workflowCycleApproverHistoryEntity.LoadSpan.PurchaseApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                workflowCycleApproverHistory.PurchaseApprovalHistoryEntry = (PurchaseApprovalHistory)workflowCycleApproverHistoryEntity.PurchaseApprovalHistoryEntry;
            }

            // A new object is built on each call, and members that were skipped keep their default
            // of null.
            return workflowCycleApproverHistory;
        }
    }
}

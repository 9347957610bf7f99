/*
 * Carries one history record of a workflow approval cycle to service clients: a flag, a synopsis,
 * the parent cycle and three separate typed history entries for incident, change and purchase
 * approvals. The explicit conversion from the data-layer entity copies the identifier. It then
 * copies each field whose load span is marked to load or is not NotLoaded, converting referenced
 * entities to their service types. Anything not copied keeps its initial value: false for the flag
 * and null for the rest.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities {
	[DataContract( Namespace = Global.WebApplicationNamespace )]
	public class WorkflowApprovalCycleHistory {
		private int _identifier;
		/// <summary>
		/// False unless the conversion finds IsAfter loaded, so a false value alone does not show
		/// whether the field was loaded.
		/// </summary>
		private bool _isAfter;
		private string _synopsis;
        private WorkflowApprovalCycle _workflowApprovalCycle;
        /// <summary>
        /// Three separate entry references, each filled by its own span check; nothing here
        /// requires exactly one of them to be set.
        /// </summary>
        private IncidentApprovalHistory _incidentApprovalHistoryEntry;
        private ChangeApprovalHistory _changeApprovalHistoryEntry;
        private PurchaseApprovalHistory _purchaseApprovalHistoryEntry;

		#region Properties
		[DataMember]
		public int Identifier {
			get { return _identifier; }
			set { _identifier = value; }
		}
		[DataMember]
        public bool IsAfter {
            get { return _isAfter; }
            set { _isAfter = value; }
        }
        [DataMember]
        public string Synopsis {
            get { return _synopsis; }
            set { _synopsis = value; }
        }
        [DataMember]
        public WorkflowApprovalCycle WorkflowApprovalCycle {
            get { return _workflowApprovalCycle; }
            set { _workflowApprovalCycle = value; }
        }
        [DataMember]
        public IncidentApprovalHistory IncidentApprovalHistoryEntry {
            get { return _incidentApprovalHistoryEntry; }
            set { _incidentApprovalHistoryEntry = value; }
        }
        [DataMember]
        public ChangeApprovalHistory ChangeApprovalHistoryEntry {
            get { return _changeApprovalHistoryEntry; }
            set { _changeApprovalHistoryEntry = value; }
        }
        [DataMember]
        public PurchaseApprovalHistory PurchaseApprovalHistoryEntry {
            get { return _purchaseApprovalHistoryEntry; }
            set { _purchaseApprovalHistoryEntry = value; }
        }
		#endregion

		#region Operators
		public static explicit operator WorkflowApprovalCycleHistory( Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory workflowApprovalCycleHistoryEntity ) {
			WorkflowApprovalCycleHistory workflowApprovalCycleHistory = new WorkflowApprovalCycleHistory();

			workflowApprovalCycleHistory.Identifier = workflowApprovalCycleHistoryEntity.Identifier;

			if( workflowApprovalCycleHistoryEntity.LoadSpan.IsAfter.Load || workflowApprovalCycleHistoryEntity.LoadSpan.IsAfter.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) workflowApprovalCycleHistory.IsAfter = workflowApprovalCycleHistoryEntity.IsAfter;
			if( workflowApprovalCycleHistoryEntity.LoadSpan.Synopsis.Load || workflowApprovalCycleHistoryEntity.LoadSpan.Synopsis.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) workflowApprovalCycleHistory.Synopsis = workflowApprovalCycleHistoryEntity.Synopsis;
			// Goes through the WorkflowApprovalCycle operator, which builds a new cycle object and
			// may convert its approvers and history entries too. The loaded spans therefore decide
			// how much of the graph is copied, and any history object in that cycle's list is a
			// different instance from this one.
			if( workflowApprovalCycleHistoryEntity.LoadSpan.WorkflowApprovalCycle.Load || workflowApprovalCycleHistoryEntity.LoadSpan.WorkflowApprovalCycle.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) workflowApprovalCycleHistory.WorkflowApprovalCycle = ( WorkflowApprovalCycle )workflowApprovalCycleHistoryEntity.WorkflowApprovalCycle;
			// The three entry conversions run in a fixed order but do not depend on each other. If
			// one conversion throws, the exception leaves the whole operator and no partial object
			// is returned.
			if( workflowApprovalCycleHistoryEntity.LoadSpan.IncidentApprovalHistoryEntry.Load || workflowApprovalCycleHistoryEntity.LoadSpan.IncidentApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) workflowApprovalCycleHistory.IncidentApprovalHistoryEntry = ( IncidentApprovalHistory )workflowApprovalCycleHistoryEntity.IncidentApprovalHistoryEntry;
			if( workflowApprovalCycleHistoryEntity.LoadSpan.ChangeApprovalHistoryEntry.Load || workflowApprovalCycleHistoryEntity.LoadSpan.ChangeApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) workflowApprovalCycleHistory.ChangeApprovalHistoryEntry = ( ChangeApprovalHistory )workflowApprovalCycleHistoryEntity.ChangeApprovalHistoryEntry;
			if( workflowApprovalCycleHistoryEntity.LoadSpan.PurchaseApprovalHistoryEntry.Load || workflowApprovalCycleHistoryEntity.LoadSpan.PurchaseApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry = ( PurchaseApprovalHistory )workflowApprovalCycleHistoryEntity.PurchaseApprovalHistoryEntry;

			return workflowApprovalCycleHistory;
		}
		#endregion
	}
}

/*
 * Carries one workflow approval cycle to service clients: its status, the cycle definition, its
 * approvers and its history entries. The explicit conversion from the data-layer entity always
 * copies the identifier. It then copies each other field only when its load span is set to load or
 * is in a state other than NotLoaded, converting nested objects and every list element to their
 * service types. Fields not copied keep their initial values, and the two lists stay null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities {
	[DataContract( Namespace = Global.WebApplicationNamespace )]
	public class WorkflowApprovalCycle {
		private int _identifier;
		private Guid _workflowGroupGuid = Guid.Empty;
		private ApprovalStatus _status = ApprovalStatus.Null;
		private ApprovalCycle _approvalCycle;
		/// <summary>
		/// Null until the conversion finds Approvers loaded. After that, an empty list means loaded
		/// with no approvers, while null means not loaded.
		/// </summary>
		private List<WorkflowCycleApprover> _approvers;
        private List<WorkflowApprovalCycleHistory> _workflowApprovalCycleHistoryEntries;

		#region Properties
		[DataMember]
		public int Identifier {
			get { return _identifier; }
			set { _identifier = value; }
		}
		[DataMember]
        public Guid WorkflowGroupGuid {
            get { return _workflowGroupGuid; }
            set { _workflowGroupGuid = value; }
        }
        [DataMember]
        public ApprovalStatus Status {
            get { return _status; }
            set { _status = value; }
        }
        [DataMember]
        public ApprovalCycle ApprovalCycle {
            get { return _approvalCycle; }
            set { _approvalCycle = value; }
        }
        [DataMember]
        public List<WorkflowCycleApprover> Approvers {
            get { return _approvers; }
            set { _approvers = value; }
        }
        [DataMember]
        public List<WorkflowApprovalCycleHistory> WorkflowApprovalCycleHistoryEntries {
            get { return _workflowApprovalCycleHistoryEntries; }
            set { _workflowApprovalCycleHistoryEntries = value; }
        }
		#endregion

		#region Operators
		public static explicit operator WorkflowApprovalCycle( Fenvolia.cSupport.Entities.WorkflowApprovalCycle workflowApprovalCycleEntity ) {
			WorkflowApprovalCycle workflowApprovalCycle = new WorkflowApprovalCycle();

			workflowApprovalCycle.Identifier = workflowApprovalCycleEntity.Identifier;

			if( workflowApprovalCycleEntity.LoadSpan.WorkflowGroupGuid.Load || workflowApprovalCycleEntity.LoadSpan.WorkflowGroupGuid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) workflowApprovalCycle.WorkflowGroupGuid = workflowApprovalCycleEntity.WorkflowGroupGuid;
			// Status goes from the entity enum to int to ApprovalStatus, so both enums must share
			// numeric values. It stays ApprovalStatus.Null when not loaded.
			if( workflowApprovalCycleEntity.LoadSpan.Status.Load || workflowApprovalCycleEntity.LoadSpan.Status.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) workflowApprovalCycle.Status = ( ApprovalStatus )( int )workflowApprovalCycleEntity.Status;
			if( workflowApprovalCycleEntity.LoadSpan.ApprovalCycle.Load || workflowApprovalCycleEntity.LoadSpan.ApprovalCycle.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) workflowApprovalCycle.ApprovalCycle = ( ApprovalCycle )workflowApprovalCycleEntity.ApprovalCycle;

			// The list is created before the loop, so a loaded but empty source still gives an
			// empty list. Declaring the loop variable as the service type makes foreach apply an
			// explicit conversion to every element, so each approver goes through the
			// WorkflowCycleApprover operator and its span checks. A null source collection throws.
			if( workflowApprovalCycleEntity.LoadSpan.Approvers.Load || workflowApprovalCycleEntity.LoadSpan.Approvers.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
				workflowApprovalCycle.Approvers = new List<WorkflowCycleApprover>();
				foreach( WorkflowCycleApprover item in workflowApprovalCycleEntity.Approvers ) workflowApprovalCycle.Approvers.Add( item );
			}
            // History entries follow the same pattern: each element is converted through the
            // WorkflowApprovalCycleHistory operator, which can in turn convert its parent cycle
            // into a new, separate object.
            if (workflowApprovalCycleEntity.LoadSpan.WorkflowApprovalCycleHistoryEntries.Load || workflowApprovalCycleEntity.LoadSpan.WorkflowApprovalCycleHistoryEntries.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
                workflowApprovalCycle.WorkflowApprovalCycleHistoryEntries = new List<WorkflowApprovalCycleHistory>();
                foreach (WorkflowApprovalCycleHistory item in workflowApprovalCycleEntity.WorkflowApprovalCycleHistoryEntries) workflowApprovalCycle.WorkflowApprovalCycleHistoryEntries.Add(item);
            }

			return workflowApprovalCycle;
		}
		#endregion
	}
}

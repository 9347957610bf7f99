/*
 * Carries one approver of a workflow approval cycle to service clients: a status, the parent
 * cycle, a customer reference, a representative reference and the approver's history entries. The
 * explicit conversion from the data-layer entity copies the identifier. It then copies each field
 * whose load span is marked to load or is not NotLoaded, converting nested entities and every
 * history element to service types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities {
	[DataContract( Namespace = Global.WebApplicationNamespace )]
	public class WorkflowCycleApprover {
		private int _identifier;
		private ApprovalStatus _status = ApprovalStatus.Null;
		private WorkflowApprovalCycle _workflowApprovalCycle;
		/// <summary>
		/// Customer and Rep are filled by separate span checks, so both, either or neither may be
		/// set after conversion.
		/// </summary>
		private Customer _customer;
		private SupportRepresentative _rep;
		private List<WorkflowCycleApproverHistory> _workflowCycleApproverHistoryEntries;

		#region Properties
		[DataMember]
		public int Identifier {
			get { return _identifier; }
			set { _identifier = value; }
		}
		[DataMember]
		public ApprovalStatus Status {
			get { return _status; }
			set { _status = value; }
		}
		[DataMember]
		public WorkflowApprovalCycle WorkflowApprovalCycle {
			get { return _workflowApprovalCycle; }
			set { _workflowApprovalCycle = value; }
		}
		[DataMember]
		public Customer Customer {
			get { return _customer; }
			set { _customer = value; }
		}
		[DataMember]
		public SupportRepresentative Rep {
			get { return _rep; }
			set { _rep = value; }
		}
		[DataMember]
		public List<WorkflowCycleApproverHistory> WorkflowCycleApproverHistoryEntries {
			get { return _workflowCycleApproverHistoryEntries; }
			set { _workflowCycleApproverHistoryEntries = value; }
		}
		#endregion

		#region Operators
		public static explicit operator WorkflowCycleApprover( Fenvolia.cSupport.Entities.WorkflowCycleApprover workflowCycleApproverEntity ) {
			WorkflowCycleApprover workflowCycleApprover = new WorkflowCycleApprover();

			workflowCycleApprover.Identifier = workflowCycleApproverEntity.Identifier;

			// Status converts through int between the entity and service ApprovalStatus enums. It
			// stays ApprovalStatus.Null when not loaded.
			if( workflowCycleApproverEntity.LoadSpan.Status.Load || workflowCycleApproverEntity.LoadSpan.Status.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) workflowCycleApprover.Status = ( ApprovalStatus )( int )workflowCycleApproverEntity.Status;

			// The cycle is converted with the WorkflowApprovalCycle operator into a new object,
			// not the cycle that may be converting this approver. If that cycle's Approvers span
			// is also loaded, the conversion continues into its approvers again.
			if( workflowCycleApproverEntity.LoadSpan.WorkflowApprovalCycle.Load || workflowCycleApproverEntity.LoadSpan.WorkflowApprovalCycle.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded )
				workflowCycleApprover.WorkflowApprovalCycle = ( WorkflowApprovalCycle )workflowCycleApproverEntity.WorkflowApprovalCycle;

			if( workflowCycleApproverEntity.LoadSpan.Customer.Load || workflowCycleApproverEntity.LoadSpan.Customer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
				workflowCycleApprover.Customer = ( Customer )workflowCycleApproverEntity.Customer;
			}

			if( workflowCycleApproverEntity.LoadSpan.Rep.Load || workflowCycleApproverEntity.LoadSpan.Rep.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
				workflowCycleApprover.Rep = ( SupportRepresentative )workflowCycleApproverEntity.Rep;
			}

			// An empty list means the history was loaded with no entries, while null means it was
			// not loaded. Each element is converted through the foreach's explicit cast to
			// WorkflowCycleApproverHistory.
			if( workflowCycleApproverEntity.LoadSpan.WorkflowCycleApproverHistoryEntries.Load || workflowCycleApproverEntity.LoadSpan.WorkflowCycleApproverHistoryEntries.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) {
				workflowCycleApprover.WorkflowCycleApproverHistoryEntries = new List<WorkflowCycleApproverHistory>();
				foreach( WorkflowCycleApproverHistory item in workflowCycleApproverEntity.WorkflowCycleApproverHistoryEntries ) workflowCycleApprover.WorkflowCycleApproverHistoryEntries.Add( item );
			}

			return workflowCycleApprover;
		}
		#endregion
	}
}

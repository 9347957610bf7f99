/*
 * Describes which parts of a cycle approver to load. It sits between the approval-cycle span,
 * which creates it on demand, and a single child span for the approver's history entries. That
 * child is created lazily with this span as its instantiator. Copying, merging and
 * LoadAllProperties reach the child after the base has run, and LoadProperties and IsDirty include
 * the child's Load flag and Dirty state.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class WorkflowCycleApproverLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.WorkflowCycleApproverLoadSpanBase
	{
		#region Fields

		private WorkflowCycleApproverHistoryLoadSpan workflowCycleApproverHistoryEntries;

		#endregion Fields

		#region Constructors

		public WorkflowCycleApproverLoadSpan() : this(false, null) { }
		public WorkflowCycleApproverLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) {}
        
		internal WorkflowCycleApproverLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		/// <summary>
		/// Deep-copies the history child only when it is flagged to load. Otherwise the field stays
		/// null until the getter builds an empty one with Load false.
		/// </summary>
		internal WorkflowCycleApproverLoadSpan(WorkflowCycleApproverLoadSpan loadSpan) : base(loadSpan)
		{
			if (loadSpan.WorkflowCycleApproverHistoryEntries.Load)
				this.workflowCycleApproverHistoryEntries = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan(loadSpan.WorkflowCycleApproverHistoryEntries);
		}
		
		#endregion Constructors

		#region Properties
				
		public WorkflowCycleApproverHistoryLoadSpan WorkflowCycleApproverHistoryEntries
		{
			get
			{
				if (this.workflowCycleApproverHistoryEntries == null)
				    this.workflowCycleApproverHistoryEntries = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan(false, this); 
				return this.workflowCycleApproverHistoryEntries;
			}
			
		}
		
		internal override bool LoadProperties
		{
			get { return base.LoadProperties ||
				WorkflowCycleApproverHistoryEntries.Load; }
		}
		
		/// <summary>
		/// A flag indicating whether the load span contains unsaved changes.
		/// </summary>
		internal bool IsDirty
		{
			get { return base.IsBaseDirty ||
				WorkflowCycleApproverHistoryEntries.State == LoadSpanState.Dirty; }
		}
		
		/// <summary>
		/// A flag indicating whether the base load span contains unsaved changes.
		/// </summary>
		private bool IsBaseDirty
		{
			get { return true; }
		}
		
		#endregion Properties

		#region Methods

		/// <summary>
		/// The history child is merged only when the incoming child is flagged to load. Its state
		/// is still copied unconditionally, so a Dirty or Loaded state carries over even when no
		/// merge happened.
		/// </summary>
		internal override void Merge(WorkflowCycleApproverLoadSpan loadSpan)
		{
			base.Merge(loadSpan);

			if (loadSpan.WorkflowCycleApproverHistoryEntries.Load)
				this.WorkflowCycleApproverHistoryEntries.Merge(loadSpan.WorkflowCycleApproverHistoryEntries);
			this.WorkflowCycleApproverHistoryEntries.SetState(loadSpan.WorkflowCycleApproverHistoryEntries.State);
		}
	
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			this.WorkflowCycleApproverHistoryEntries.Load = true;
		}

		#endregion Methods

	}
}

/*
 * Describes which parts of an approval cycle to load, adding two child spans to the generated
 * base: one for approvers and one for history entries. Each child is created on first access and
 * is given this span as its instantiating span. The copy constructor, Merge and LoadAllProperties
 * run the base step first and then carry the work into both children. LoadProperties and IsDirty
 * combine the children's flags with the base's.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class WorkflowApprovalCycleLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.WorkflowApprovalCycleLoadSpanBase
	{
		#region Fields

		private WorkflowCycleApproverLoadSpan approvers;
		private WorkflowApprovalCycleHistoryLoadSpan workflowApprovalCycleHistoryEntries;

		#endregion Fields

		#region Constructors

		public WorkflowApprovalCycleLoadSpan() : this(false, null) { }
		public WorkflowApprovalCycleLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) {}
        
		internal WorkflowApprovalCycleLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		/// <summary>
		/// Copies only the children whose Load flag is set. The others stay null here and are
		/// rebuilt empty, with Load false, the next time their getter is read.
		/// </summary>
		internal WorkflowApprovalCycleLoadSpan(WorkflowApprovalCycleLoadSpan loadSpan) : base(loadSpan)
		{
			if (loadSpan.Approvers.Load)
				this.approvers = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan(loadSpan.Approvers);
			if (loadSpan.WorkflowApprovalCycleHistoryEntries.Load)
				this.workflowApprovalCycleHistoryEntries = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan(loadSpan.WorkflowApprovalCycleHistoryEntries);
		}
		
		#endregion Constructors

		#region Properties
				
		public WorkflowCycleApproverLoadSpan Approvers
		{
			get
			{
				// The getter always returns a child. LoadProperties, IsDirty, Merge and
				// LoadAllProperties all read it, so any of those calls creates the child as a side
				// effect.
				if (this.approvers == null)
				    this.approvers = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan(false, this); 
				return this.approvers;
			}
			
		}
		public WorkflowApprovalCycleHistoryLoadSpan WorkflowApprovalCycleHistoryEntries
		{
			get
			{
				if (this.workflowApprovalCycleHistoryEntries == null)
				    this.workflowApprovalCycleHistoryEntries = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan(false, this); 
				return this.workflowApprovalCycleHistoryEntries;
			}
			
		}
		
		internal override bool LoadProperties
		{
			get { return base.LoadProperties ||
				Approvers.Load || WorkflowApprovalCycleHistoryEntries.Load; }
		}
		
		/// <summary>
		/// A flag indicating whether the load span contains unsaved changes.
		/// </summary>
		internal bool IsDirty
		{
			get { return base.IsBaseDirty ||
				Approvers.State == LoadSpanState.Dirty || WorkflowApprovalCycleHistoryEntries.State == LoadSpanState.Dirty; }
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
		/// A child is merged only when the incoming span flags it for loading, but its state is
		/// copied in every case. After a merge, each child therefore reports the incoming child's
		/// state even when no merge of its settings took place.
		/// </summary>
		internal override void Merge(WorkflowApprovalCycleLoadSpan loadSpan)
		{
			base.Merge(loadSpan);

			if (loadSpan.Approvers.Load)
				this.Approvers.Merge(loadSpan.Approvers);
			if (loadSpan.WorkflowApprovalCycleHistoryEntries.Load)
				this.WorkflowApprovalCycleHistoryEntries.Merge(loadSpan.WorkflowApprovalCycleHistoryEntries);
			this.Approvers.SetState(loadSpan.Approvers.State);
			this.WorkflowApprovalCycleHistoryEntries.SetState(loadSpan.WorkflowApprovalCycleHistoryEntries.State);
		}
	
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			this.Approvers.Load = true;
			this.WorkflowApprovalCycleHistoryEntries.Load = true;
		}

		#endregion Methods

	}
}

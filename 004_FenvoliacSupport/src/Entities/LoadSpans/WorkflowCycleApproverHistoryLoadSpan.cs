/*
 * Describes which parts of an approver history entry to load. It has no child spans, so its
 * constructors, LoadProperties, IsDirty, Merge and LoadAllProperties only pass through to the
 * generated base. The approver span above it creates it on demand and passes itself in as the
 * instantiating span.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class WorkflowCycleApproverHistoryLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.WorkflowCycleApproverHistoryLoadSpanBase
	{
		#region Constructors

		public WorkflowCycleApproverHistoryLoadSpan() : this(false, null) { }
		public WorkflowCycleApproverHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) {}
        
		internal WorkflowCycleApproverHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		/// <summary>
		/// Copy constructor: with no children to copy, the base copy is the whole result.
		/// </summary>
		internal WorkflowCycleApproverHistoryLoadSpan(WorkflowCycleApproverHistoryLoadSpan loadSpan) : base(loadSpan)
		{
		}
		
		#endregion Constructors

		#region Properties
				
		internal override bool LoadProperties
		{
			get { return base.LoadProperties; }
		}
		
		/// <summary>
		/// A flag indicating whether the load span contains unsaved changes.
		/// </summary>
		internal bool IsDirty
		{
			get { return base.IsBaseDirty; }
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

		internal override void Merge(WorkflowCycleApproverHistoryLoadSpan loadSpan)
		{
			base.Merge(loadSpan);

		}
	
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}

		#endregion Methods

	}
}

/*
 * Specifies what to load for a workflow approval cycle history entry, using only the base span. It
 * adds no members, so construction, copying, Merge and LoadAllProperties reduce to the base
 * behaviour. Its dirty check is visible only within the assembly.
 */
#region usings

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class WorkflowApprovalCycleHistoryLoadSpan : WorkflowApprovalCycleHistoryLoadSpanBase 
	{
		#region Constructors / Deconstructor
		
		public WorkflowApprovalCycleHistoryLoadSpan() : this(false, null)
		{
		}

		public WorkflowApprovalCycleHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal WorkflowApprovalCycleHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal WorkflowApprovalCycleHistoryLoadSpan(WorkflowApprovalCycleHistoryLoadSpan loadSpan) : base(loadSpan)
		{
		}

		#endregion


		internal override bool LoadProperties
		{			
			get 
			{ 
				// No extra members are requested here; the base decides alone.
				return base.LoadProperties; 
			}
		}
		
		/// <summary>
		/// Declared internal, so unlike the other spans this check cannot be read from outside the
		/// assembly. It reports only the base flag.
		/// </summary>
		internal bool IsDirty
		{
			get
			{
				return 
					base.IsBaseDirty;
			}
		}
		
		private bool IsBaseDirty
		{
			get
			{
				return 
					true;
			}
		}

		internal override void Merge(WorkflowApprovalCycleHistoryLoadSpan loadSpan)
		{
			// The base merge handles every flag and state present.
			base.Merge(loadSpan);

		}
		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
		}
	}
}

/*
 * Concrete change workflow group load span whose public constructors pass a null instantiating
 * span, with copying, merging and flag checks deferred to ChangeWorkflowGroupLoadSpanBase and its
 * WorkflowGroupGuid and Change members.
 */
using Fenvolia;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class ChangeWorkflowGroupLoadSpan : ChangeWorkflowGroupLoadSpanBase
	{
		public ChangeWorkflowGroupLoadSpan() : this(false, null) { }

		public ChangeWorkflowGroupLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
	
		internal ChangeWorkflowGroupLoadSpan(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan
			) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ChangeWorkflowGroupLoadSpan(
			ChangeWorkflowGroupLoadSpan loadSpan
			) : base(loadSpan)
		{
		}
  
		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

		/// <summary>
		/// Internal here, unlike the sibling spans; true when WorkflowGroupGuid or the nested
		/// Change span is Dirty.
		/// </summary>
		internal bool IsDirty
		{
			get
			{
				return base.IsBaseDirty;
			}
		}

		private bool IsBaseDirty
		{
			get
			{
				return true;
			}
		}
    	
		internal override void Merge(
			ChangeWorkflowGroupLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}

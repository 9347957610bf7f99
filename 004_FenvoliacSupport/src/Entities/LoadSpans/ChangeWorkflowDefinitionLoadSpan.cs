/*
 * Concrete change workflow definition load span: the public constructors pass a null instantiating
 * span to the internal one, and the copy constructor, LoadProperties, IsDirty, Merge and
 * LoadAllProperties defer to ChangeWorkflowDefinitionLoadSpanBase, whose only member is Workflow.
 */
using Fenvolia;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class ChangeWorkflowDefinitionLoadSpan : ChangeWorkflowDefinitionLoadSpanBase
	{
		public ChangeWorkflowDefinitionLoadSpan() : this(false, null) { }

		public ChangeWorkflowDefinitionLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
	
		internal ChangeWorkflowDefinitionLoadSpan(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan
			) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ChangeWorkflowDefinitionLoadSpan(
			ChangeWorkflowDefinitionLoadSpan loadSpan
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

		public bool IsDirty
		{
			get
			{
				// True only when the Workflow member's State is Dirty.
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
			ChangeWorkflowDefinitionLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}

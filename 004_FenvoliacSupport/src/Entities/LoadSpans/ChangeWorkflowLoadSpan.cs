/*
 * Concrete change workflow load span: the public constructors pass a null instantiating span, and
 * the copy constructor, Merge, LoadProperties, IsDirty and LoadAllProperties defer to
 * ChangeWorkflowLoadSpanBase, which tracks just the Workflow member.
 */
using Fenvolia;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class ChangeWorkflowLoadSpan : ChangeWorkflowLoadSpanBase
	{
		public ChangeWorkflowLoadSpan() : this(false, null) { }

		public ChangeWorkflowLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
	
		internal ChangeWorkflowLoadSpan(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan
			) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ChangeWorkflowLoadSpan(
			ChangeWorkflowLoadSpan loadSpan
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
				// Reads the base check, which is true only when Workflow's State is Dirty.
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
			ChangeWorkflowLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}

/*
 * Concrete change template load span that callers construct; the public constructors supply a null
 * instantiating span, and every other member defers to ChangeTemplateLoadSpanBase, which holds the
 * 26 member flags.
 */
using Fenvolia;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class ChangeTemplateLoadSpan : ChangeTemplateLoadSpanBase
	{
		public ChangeTemplateLoadSpan() : this(false, null) { }

		public ChangeTemplateLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
	
		internal ChangeTemplateLoadSpan(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan
			) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ChangeTemplateLoadSpan(
			ChangeTemplateLoadSpan loadSpan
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
				// True when any of the base's 26 members reports a Dirty state.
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
			ChangeTemplateLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}

/*
 * Concrete load span for a home page layout preference. Its constructors all end in the generated
 * base with a load-all choice and an optional instantiating span, and its overrides pass straight
 * through to the base. IsDirty reports whether any of the preference's three fields is in the
 * Dirty state.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{	
	public class EudHomePageLayoutPreferenceLoadSpan : Generated.EudHomePageLayoutPreferenceLoadSpanBase
	{
    public EudHomePageLayoutPreferenceLoadSpan() : this(false, null)
		{ }

    public EudHomePageLayoutPreferenceLoadSpan(bool loadAllProperties)
      : this(loadAllProperties, null)
    { }

    internal EudHomePageLayoutPreferenceLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
    { }

		internal EudHomePageLayoutPreferenceLoadSpan(EudHomePageLayoutPreferenceLoadSpan loadSpan) : base(loadSpan)
		{ }

		internal override bool LoadProperties
		{
			get { return base.LoadProperties; }
		}

    public bool IsDirty
    { 
      get { return base.IsBaseDirty; }
    }

    new private bool IsBaseDirty
    {
      get { return true; }
    }

		internal override void Merge(EudHomePageLayoutPreferenceLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

    public override void LoadAllProperties()
    {
      base.LoadAllProperties();
    }
  }
}

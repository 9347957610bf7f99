/*
 * Concrete load span for an email server account. The public constructors default to no load-all
 * and no instantiating span, and the internal constructors, the copy constructor and the overrides
 * all defer to the generated base. IsDirty reports whether any field or related span of the
 * account is in the Dirty state.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{	
	public class EmailServerAccountLoadSpan : Generated.EmailServerAccountLoadSpanBase
	{
    public EmailServerAccountLoadSpan() : this(false, null)
		{ }

    public EmailServerAccountLoadSpan(bool loadAllProperties)
      : this(loadAllProperties, null)
    { }

    internal EmailServerAccountLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
    { }

		internal EmailServerAccountLoadSpan(EmailServerAccountLoadSpan loadSpan) : base(loadSpan)
		{ }

		internal override bool LoadProperties
		{
			get { return base.LoadProperties; }
		}

    public bool IsDirty
    { 
      // The base-qualified access runs the generated check, which ORs the Dirty test over all of
      // the account's members.
      get { return base.IsBaseDirty; }
    }

    new private bool IsBaseDirty
    {
      get { return true; }
    }

		internal override void Merge(EmailServerAccountLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

    public override void LoadAllProperties()
    {
      base.LoadAllProperties();
    }
  }
}

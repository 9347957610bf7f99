/*
 * Customizable layer over the generated recipient load span. Its LoadProperties, IsDirty, Merge
 * and LoadAllProperties return or call the CorrespondenceRecipientLoadSpanBase versions unchanged.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class CorrespondenceRecipientLoadSpan : CorrespondenceRecipientLoadSpanBase
	{
		public CorrespondenceRecipientLoadSpan() : this(false, null)
		{}
		
		public CorrespondenceRecipientLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{}
		
		internal CorrespondenceRecipientLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{}

		internal CorrespondenceRecipientLoadSpan(CorrespondenceRecipientLoadSpan loadSpan) : base(loadSpan)
		{}

		internal override bool LoadProperties
		{
			get
			{
				return (base.LoadProperties);
			}
		}

		public bool IsDirty
		{
			get
			{
				// True when Recipient, Type or the nested Correspondence span is in the Dirty
				// state, as the base class computes it.
				return (base.IsBaseDirty);
			}
		}

		private bool IsBaseDirty
		{
			get
			{
				return true;
			}
		}

		internal override void Merge(CorrespondenceRecipientLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}

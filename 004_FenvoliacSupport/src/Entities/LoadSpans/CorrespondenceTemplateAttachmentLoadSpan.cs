/*
 * Customizable layer over the generated template attachment load span. Its constructors chain to
 * the base class, and LoadProperties, IsDirty, Merge and LoadAllProperties pass straight through
 * to CorrespondenceTemplateAttachmentLoadSpanBase.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class CorrespondenceTemplateAttachmentLoadSpan : CorrespondenceTemplateAttachmentLoadSpanBase
	{
		public CorrespondenceTemplateAttachmentLoadSpan() : this(false, null)
		{}
		
		public CorrespondenceTemplateAttachmentLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{}
		
		internal CorrespondenceTemplateAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{}

		/// <summary>
		/// Copy constructor. The base class copies this span's own Load flag and the five file
		/// property flags from the source.
		/// </summary>
		internal CorrespondenceTemplateAttachmentLoadSpan(CorrespondenceTemplateAttachmentLoadSpan loadSpan) : base(loadSpan)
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

		internal override void Merge(CorrespondenceTemplateAttachmentLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}

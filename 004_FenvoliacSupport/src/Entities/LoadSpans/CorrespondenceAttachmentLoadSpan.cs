/*
 * Customizable layer over the generated attachment load span. Its constructors, LoadProperties,
 * IsDirty, Merge and LoadAllProperties all defer to CorrespondenceAttachmentLoadSpanBase, so the
 * load flags, merging and dirty checks come from that class.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class CorrespondenceAttachmentLoadSpan : CorrespondenceAttachmentLoadSpanBase
	{
		public CorrespondenceAttachmentLoadSpan() : this(false, null)
		{}
		
		public CorrespondenceAttachmentLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{}
		
		/// <summary>
		/// A parent span's lazy getter calls this constructor and passes itself as
		/// instantiatingLoadSpan. The public constructors pass null instead.
		/// </summary>
		internal CorrespondenceAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{}

		internal CorrespondenceAttachmentLoadSpan(CorrespondenceAttachmentLoadSpan loadSpan) : base(loadSpan)
		{}

		internal override bool LoadProperties
		{
			get
			{
				return (base.LoadProperties);
			}
		}

		/// <summary>
		/// Reads the base class's internal IsBaseDirty, which is true when any of the five file
		/// properties is in the Dirty state.
		/// </summary>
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

		internal override void Merge(CorrespondenceAttachmentLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}

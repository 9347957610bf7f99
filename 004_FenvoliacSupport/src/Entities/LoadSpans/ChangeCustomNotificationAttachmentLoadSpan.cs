using Spans = Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Represents a dynamic 'view' into the properties defined for the ChangeCustomNotificationAttachment table.
	/// A LoadSpan may contain only a subset of the potential properites for this table, allowing callers
	/// to simulate 'lazy loading' of properties to minimize database processing.
	/// </summary>
	public class ChangeCustomNotificationAttachmentLoadSpan : Spans.ChangeCustomNotificationAttachmentLoadSpanBase
	{
		/// <summary>
		/// Starts with no fields selected and no instantiating span.
		/// </summary>
		public ChangeCustomNotificationAttachmentLoadSpan() :
			this(false, null)
		{}

		public ChangeCustomNotificationAttachmentLoadSpan(bool loadAllProperties) :
			this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// For spans nested under another, which is recorded as the instantiating span.
		/// </summary>
		internal ChangeCustomNotificationAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ChangeCustomNotificationAttachmentLoadSpan(ChangeCustomNotificationAttachmentLoadSpan loadSpan) :
			base(loadSpan)
		{
		}

		internal override bool LoadProperties
		{
			get { return base.LoadProperties; }
		}

		public bool IsDirty
		{
			get
			{
				// The base qualifier is required: the private IsBaseDirty below hides the
				// inherited one within this class, and an unqualified call would reach it instead
				// of the per-field check.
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

		internal override void Merge(ChangeCustomNotificationAttachmentLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}

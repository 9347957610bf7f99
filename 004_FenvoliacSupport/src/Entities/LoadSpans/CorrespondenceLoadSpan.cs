/*
 * Extends the generated correspondence load span with two child spans, Attachments and Recipients,
 * which the base class does not track. Each child is created on first access, with this span as
 * its instantiating span. The overrides of LoadProperties, IsDirty, Merge and LoadAllProperties
 * fold the two children into the base class's results.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class CorrespondenceLoadSpan : CorrespondenceLoadSpanBase
	{
		private CorrespondenceAttachmentLoadSpan attachments;
		private CorrespondenceRecipientLoadSpan recipients;

		public CorrespondenceLoadSpan() : this(false, null)
		{}
		
		public CorrespondenceLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{}

		internal CorrespondenceLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{}

		/// <summary>
		/// Copies only the children whose Load flag is set on the source; the others stay null and
		/// are rebuilt lazily later. Reading loadSpan.Attachments or loadSpan.Recipients here
		/// creates that child on the source if it was absent.
		/// </summary>
		internal CorrespondenceLoadSpan(CorrespondenceLoadSpan loadSpan) : base(loadSpan)
		{
			if (loadSpan.Attachments.Load) this.attachments = new CorrespondenceAttachmentLoadSpan(loadSpan.Attachments);
			if (loadSpan.Recipients.Load) this.recipients = new CorrespondenceRecipientLoadSpan(loadSpan.Recipients);
		}

		public CorrespondenceAttachmentLoadSpan Attachments
		{
			get
			{
				if (attachments == null)
				{
					attachments = new CorrespondenceAttachmentLoadSpan(false, this);
				}
				
				return attachments;
			}
		}

		public CorrespondenceRecipientLoadSpan Recipients
		{
			get
			{
				if (recipients == null)
				{
					recipients = new CorrespondenceRecipientLoadSpan(false, this);
				}
				
				return recipients;
			}
		}

		internal override bool LoadProperties
		{
			get
			{
				return ( base.LoadProperties || Attachments.Load || Recipients.Load);
			}
		}

		public bool IsDirty
		{
			get
			{
				return (base.IsBaseDirty || Attachments.State.Equals(LoadSpanState.Dirty) || Recipients.State.Equals(LoadSpanState.Dirty));
			}
		}

		private bool IsBaseDirty
		{
			get
			{
				return true;
			}
		}

		internal override void Merge(CorrespondenceLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			
			if (loadSpan.Attachments.Load) {
				Attachments.Merge(loadSpan.Attachments);
			}
			if (loadSpan.Recipients.Load) {
				Recipients.Merge(loadSpan.Recipients);
			}
			
			// State is passed from the argument's children even when their Load flag is false, and
			// only after the flag-based merges above.
			Attachments.SetState(loadSpan.Attachments.State);
			Recipients.SetState(loadSpan.Recipients.State);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			Attachments.Load = true;
			Recipients.Load = true;
		}
	}
}

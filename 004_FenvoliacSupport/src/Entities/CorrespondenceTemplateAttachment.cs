namespace Fenvolia.cSupport.Entities
{
	using System;
	
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	/// <summary>
	/// Object representation of the 'CorrespondenceTemplateAttachment' table. <br />
	/// <br />
	/// Add custom display/ui related fields in this class. <br />
	/// <br />
	/// Layer Supertype
	/// </summary>
	public class CorrespondenceTemplateAttachment : Fenvolia.cSupport.Entities.Generated.CorrespondenceTemplateAttachmentBase
	{
		#region Public Constructors

		/// <summary>
		/// Constructor
		/// </summary>	
		public CorrespondenceTemplateAttachment() : base(0)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>	
		public CorrespondenceTemplateAttachment(int identifier) : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan(false))
		{
		}
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CorrespondenceTemplateAttachment"/> class.
		/// </summary>
		/// <param name="identifier">The unique identifier for this <see cref="CorrespondenceTemplateAttachment"/>.</param>
		/// <param name="correspondenceTemplateAttachmentLoadSpan"></param>
		public CorrespondenceTemplateAttachment(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan correspondenceTemplateAttachmentLoadSpan) : base(identifier, correspondenceTemplateAttachmentLoadSpan)
		{
		}
		
		#endregion Public Constructors

		#region Public Instance Methods
							
		#endregion Public Instance Methods


		#region Static Methods
		#endregion Static Methods
		#region Overrides - CorrespondenceTemplateAttachmentBase

		
		/// <summary>
		/// Sets the object to readonly.
		/// </summary>
		internal override void SetReadOnly()
		{
			// This only calls the base. An attachment holds no child entity or collection, so
			// there is nothing to cascade to. A field added here that holds one would need to be
			// marked read-only here too, the way CorrespondenceTemplate marks its attachments.
			base.SetReadOnly();

		}
		
		#endregion
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CorrespondenceTemplateAttachment object.
	/// </summary>
	public class CorrespondenceTemplateAttachmentCollection : EntityList<CorrespondenceTemplateAttachment, CorrespondenceTemplateAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CorrespondenceTemplateAttachmentCollection()
        {
        }
	}
}

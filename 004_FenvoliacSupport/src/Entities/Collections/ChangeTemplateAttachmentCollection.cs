using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeTemplateAttachment object.
	/// </summary>
	public class ChangeTemplateAttachmentCollection : EntityList<ChangeTemplateAttachment, ChangeTemplateAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeTemplateAttachmentCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CorrespondenceAttachment object.
	/// </summary>
	public class CorrespondenceAttachmentCollection : EntityList<CorrespondenceAttachment, CorrespondenceAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CorrespondenceAttachmentCollection()
        {
        }
	}
}

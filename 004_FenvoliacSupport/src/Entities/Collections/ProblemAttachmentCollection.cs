using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ProblemAttachment object.
	/// </summary>
	public class ProblemAttachmentCollection : EntityList<ProblemAttachment, ProblemAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProblemAttachmentCollection()
        {
        }
	}
}

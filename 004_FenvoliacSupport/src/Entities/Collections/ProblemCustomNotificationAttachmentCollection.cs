using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ProblemCustomNotificationAttachment object.
	/// </summary>
	public class ProblemCustomNotificationAttachmentCollection : EntityList<ProblemCustomNotificationAttachment, ProblemCustomNotificationAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProblemCustomNotificationAttachmentCollection()
        {
        }
	}
}

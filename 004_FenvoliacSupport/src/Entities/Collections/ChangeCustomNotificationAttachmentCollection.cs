using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeCustomNotificationAttachment object.
	/// </summary>
	public class ChangeCustomNotificationAttachmentCollection : EntityList<ChangeCustomNotificationAttachment, ChangeCustomNotificationAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeCustomNotificationAttachmentCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the IncidentCustomNotificationAttachment object.
	/// </summary>
	public class IncidentCustomNotificationAttachmentCollection : EntityList<IncidentCustomNotificationAttachment, IncidentCustomNotificationAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentCustomNotificationAttachmentCollection()
        {
        }
	}
}

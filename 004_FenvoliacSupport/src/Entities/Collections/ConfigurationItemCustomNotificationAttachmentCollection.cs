using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemCustomNotificationAttachment object.
	/// </summary>
	public class ConfigurationItemCustomNotificationAttachmentCollection : EntityList<ConfigurationItemCustomNotificationAttachment, ConfigurationItemCustomNotificationAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemCustomNotificationAttachmentCollection()
        {
        }
	}
}

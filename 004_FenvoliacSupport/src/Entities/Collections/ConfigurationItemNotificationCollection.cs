using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemNotification object.
	/// </summary>
	public class ConfigurationItemNotificationCollection : EntityList<ConfigurationItemNotification, ConfigurationItemNotificationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemNotificationCollection()
        {
        }
	}
}

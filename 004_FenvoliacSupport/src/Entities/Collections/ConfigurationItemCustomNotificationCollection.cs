using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemCustomNotification object.
	/// </summary>
	public class ConfigurationItemCustomNotificationCollection : EntityList<ConfigurationItemCustomNotification, ConfigurationItemCustomNotificationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemCustomNotificationCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemTypeCustomNotificationMap object.
	/// </summary>
	public class ConfigurationItemTypeCustomNotificationMapCollection : EntityList<ConfigurationItemTypeCustomNotificationMap, ConfigurationItemTypeCustomNotificationMapLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemTypeCustomNotificationMapCollection()
        {
        }
	}
}

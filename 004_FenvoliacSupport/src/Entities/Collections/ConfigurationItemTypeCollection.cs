using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemType object.
	/// </summary>
	public class ConfigurationItemTypeCollection : EntityList<ConfigurationItemType, ConfigurationItemTypeLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemTypeCollection()
        {
        }
	}
}

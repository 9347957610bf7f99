using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemStatus object.
	/// </summary>
	public class ConfigurationItemStatusCollection : EntityList<ConfigurationItemStatus, ConfigurationItemStatusLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemStatusCollection()
        {
        }
	}
}

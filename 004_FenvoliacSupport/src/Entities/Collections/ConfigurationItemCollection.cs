using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItem object.
	/// </summary>
	public class ConfigurationItemCollection : EntityList<ConfigurationItem, ConfigurationItemLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemTypeImage object.
	/// </summary>
	public class ConfigurationItemTypeImageCollection : EntityList<ConfigurationItemTypeImage, ConfigurationItemTypeImageLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemTypeImageCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemWorkHistory object.
	/// </summary>
	public class ConfigurationItemWorkHistoryCollection : EntityList<ConfigurationItemWorkHistory, ConfigurationItemWorkHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemWorkHistoryCollection()
        {
        }
	}
}

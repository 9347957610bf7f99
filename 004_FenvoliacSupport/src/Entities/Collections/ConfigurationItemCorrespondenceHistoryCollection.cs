using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemCorrespondenceHistory object.
	/// </summary>
	public class ConfigurationItemCorrespondenceHistoryCollection : EntityList<ConfigurationItemCorrespondenceHistory, ConfigurationItemCorrespondenceHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemCorrespondenceHistoryCollection()
        {
        }
	}
}

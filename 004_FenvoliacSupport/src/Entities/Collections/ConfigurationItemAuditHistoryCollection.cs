using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemAuditHistory object.
	/// </summary>
	public class ConfigurationItemAuditHistoryCollection : EntityList<ConfigurationItemAuditHistory, ConfigurationItemAuditHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemAuditHistoryCollection()
        {
        }
	}
}

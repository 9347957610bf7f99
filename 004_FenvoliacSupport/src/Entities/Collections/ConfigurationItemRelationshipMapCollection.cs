using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemRelationshipMap object.
	/// </summary>
	public class ConfigurationItemRelationshipMapCollection : EntityList<ConfigurationItemRelationshipMap, ConfigurationItemRelationshipMapLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemRelationshipMapCollection()
        {
        }
	}
}

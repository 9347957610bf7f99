using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemRelationship object.
	/// </summary>
	public class ConfigurationItemRelationshipCollection : EntityList<ConfigurationItemRelationship, ConfigurationItemRelationshipLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemRelationshipCollection()
        {
        }
	}
}

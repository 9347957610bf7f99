using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemIntegrationDefinition object.
	/// </summary>
	public class ConfigurationItemIntegrationDefinitionCollection : EntityList<ConfigurationItemIntegrationDefinition, ConfigurationItemIntegrationDefinitionLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemIntegrationDefinitionCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the LdapDefinition object.
	/// </summary>
	public class LdapDefinitionCollection : EntityList<LdapDefinition, LdapDefinitionLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public LdapDefinitionCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CustomFieldDefinition object.
	/// </summary>
	public class CustomFieldDefinitionCollection : EntityList<CustomFieldDefinition, CustomFieldDefinitionLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CustomFieldDefinitionCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the InventoryScanDefinition object.
	/// </summary>
	public class InventoryScanDefinitionCollection : EntityList<InventoryScanDefinition, InventoryScanDefinitionLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public InventoryScanDefinitionCollection()
        {
        }
	}
}

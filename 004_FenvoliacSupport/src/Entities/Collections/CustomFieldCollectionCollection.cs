using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CustomFieldCollection object.
	/// </summary>
	public class CustomFieldCollectionCollection : EntityList<CustomFieldCollection, CustomFieldCollectionLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CustomFieldCollectionCollection()
        {
        }
	}
}

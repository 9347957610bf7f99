using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CustomFieldValue object.
	/// </summary>
	public class CustomFieldValueCollection : EntityList<CustomFieldValue, CustomFieldValueLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CustomFieldValueCollection()
        {
        }
	}
}

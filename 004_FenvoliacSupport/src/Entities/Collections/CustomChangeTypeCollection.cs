using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CustomChangeType object.
	/// </summary>
	public class CustomChangeTypeCollection : EntityList<CustomChangeType, CustomChangeTypeLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CustomChangeTypeCollection()
        {
        }
	}
}

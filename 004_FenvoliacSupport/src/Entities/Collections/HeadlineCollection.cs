using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the Headline object.
	/// </summary>
	public class HeadlineCollection : EntityList<Headline, HeadlineLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public HeadlineCollection()
        {
        }
	}
}

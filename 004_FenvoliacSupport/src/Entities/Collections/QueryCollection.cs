using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the Query object.
	/// </summary>
	public class QueryCollection : EntityList<Query, QueryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public QueryCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the QueryChart object.
	/// </summary>
	public class QueryChartCollection : EntityList<QueryChart, QueryChartLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public QueryChartCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeSLAHistory object.
	/// </summary>
	public class ChangeSLAHistoryCollection : EntityList<ChangeSLAHistory, ChangeSLAHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeSLAHistoryCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeWorkHistory object.
	/// </summary>
	public class ChangeWorkHistoryCollection : EntityList<ChangeWorkHistory, ChangeWorkHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeWorkHistoryCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the StatusTimelineEvent object.
	/// </summary>
	public class StatusTimelineEventCollection : EntityList<StatusTimelineEvent, StatusTimelineEventLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public StatusTimelineEventCollection()
        {
        }
	}
}

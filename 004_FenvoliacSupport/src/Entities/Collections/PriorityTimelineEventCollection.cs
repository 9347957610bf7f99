using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PriorityTimelineEvent object.
	/// </summary>
	public class PriorityTimelineEventCollection : EntityList<PriorityTimelineEvent, PriorityTimelineEventLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PriorityTimelineEventCollection()
        {
        }
	}
}

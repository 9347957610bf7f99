using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ProblemCustomNotification object.
	/// </summary>
	public class ProblemCustomNotificationCollection : EntityList<ProblemCustomNotification, ProblemCustomNotificationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProblemCustomNotificationCollection()
        {
        }
	}
}

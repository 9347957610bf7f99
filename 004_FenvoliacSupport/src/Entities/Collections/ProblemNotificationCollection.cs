using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ProblemNotification object.
	/// </summary>
	public class ProblemNotificationCollection : EntityList<ProblemNotification, ProblemNotificationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProblemNotificationCollection()
        {
        }
	}
}

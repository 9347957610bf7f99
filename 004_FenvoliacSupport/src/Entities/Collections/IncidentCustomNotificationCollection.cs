using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the IncidentCustomNotification object.
	/// </summary>
	public class IncidentCustomNotificationCollection : EntityList<IncidentCustomNotification, IncidentCustomNotificationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentCustomNotificationCollection()
        {
        }
	}
}

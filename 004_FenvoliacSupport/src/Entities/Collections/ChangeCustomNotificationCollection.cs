using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeCustomNotification object.
	/// </summary>
	public class ChangeCustomNotificationCollection : EntityList<ChangeCustomNotification, ChangeCustomNotificationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeCustomNotificationCollection()
        {
        }
	}
}

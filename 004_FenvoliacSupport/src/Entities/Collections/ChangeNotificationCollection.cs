using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeNotification object.
	/// </summary>
	public class ChangeNotificationCollection : EntityList<ChangeNotification, ChangeNotificationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeNotificationCollection()
        {
        }
	}
}

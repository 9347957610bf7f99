using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseNotification object.
	/// </summary>
	public class PurchaseNotificationCollection : EntityList<PurchaseNotification, PurchaseNotificationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseNotificationCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseCustomNotification object.
	/// </summary>
	public class PurchaseCustomNotificationCollection : EntityList<PurchaseCustomNotification, PurchaseCustomNotificationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseCustomNotificationCollection()
        {
        }
	}
}

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceContractNotification object.
	/// </summary>
	public class ServiceContractNotificationCollection : EntityList<ServiceContractNotification, ServiceContractNotificationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractNotificationCollection()
        {
        }
	}
}

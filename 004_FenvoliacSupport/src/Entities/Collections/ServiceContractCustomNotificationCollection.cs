using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceContractCustomNotification object.
	/// </summary>
	public class ServiceContractCustomNotificationCollection : EntityList<ServiceContractCustomNotification, ServiceContractCustomNotificationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractCustomNotificationCollection()
        {
        }
	}
}

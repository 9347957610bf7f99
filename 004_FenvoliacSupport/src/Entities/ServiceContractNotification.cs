/*
 * Service contract notification entity that adds only constructors to its generated base, plus a
 * SetReadOnly override that defers to the base.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Summary description for ServiceContractNotification.
	/// </summary>
	public class ServiceContractNotification : Generated.ServiceContractNotificationBase
	{
		public ServiceContractNotification() : base(0) { }
		
		/// <summary>
		/// Each instance gets its own new load span, built with false.
		/// </summary>
		public ServiceContractNotification(int identifier)
			: base(identifier, new ServiceContractNotificationLoadSpan(false))
		{
		}
		
		public ServiceContractNotification(int identifier, ServiceContractNotificationLoadSpan serviceContractNotificationLoadSpan)
			: base(identifier, serviceContractNotificationLoadSpan)
		{
		}

		#region Methods

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
	}
}

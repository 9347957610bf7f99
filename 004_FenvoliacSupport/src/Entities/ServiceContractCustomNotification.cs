/*
 * Custom notification set on a service contract. It wraps the generated base's enum members in int
 * and string views for code that needs plain values.
 */
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Interfaces;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Summary description for ServiceContractCustomNotification.
	/// </summary>
	public class ServiceContractCustomNotification : Generated.ServiceContractCustomNotificationBase, ICustomNotification, IAttachmentContainer
	{
		public ServiceContractCustomNotification() : base(0) { }
		
		public ServiceContractCustomNotification(int identifier)
			: base(identifier, new ServiceContractCustomNotificationLoadSpan(false))
		{
		}
		
		public ServiceContractCustomNotification(int identifier, ServiceContractCustomNotificationLoadSpan serviceContractCustomNotificationLoadSpan)
			: base(identifier, serviceContractCustomNotificationLoadSpan)
		{
		}

		#region Methods

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
		
		
		#region Properties

		/// <summary>
		/// NotificationEventInt as an int.
		/// </summary>
		public long NotificationEventInt
		{
			// Casts the enum to int, which then widens to long.
			get { return (int)NotificationEvent; }
            // Narrows the long to int before the enum cast. In an unchecked context, values
            // outside int range lose their high bits, and a number with no named member is stored
            // as it is.
            set { NotificationEvent = (ServiceContractNotificationEvent)(int)value; }
		}

		/// <summary>
		/// NotificationEvent string.
		/// </summary>
		public string NotificationEventString
		{
			// Enum ToString gives the member name, or the number when the value matches no member.
			get { return NotificationEvent.ToString(); }
		}

		/// <summary>
		/// Recipients as an int.
		/// </summary>
		public int RecipientsInt
		{
			get { return (int)Recipients; }
		}


		/// <summary>
		/// DeliveryPriority as an int.
		/// </summary>
		public int DeliveryPriorityInt
		{
			get { return (int)DeliveryPriority; }
		}
		#endregion
	}
}

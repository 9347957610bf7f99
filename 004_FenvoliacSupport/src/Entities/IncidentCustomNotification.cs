namespace Fenvolia.cSupport.Entities {
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.Utilities;
	using Fenvolia.cSupport.WebServices;
	
	/// <summary>
	/// Encapsulates the persistent state and behavior of a IncidentCustomNotification. 
	/// </summary>
	// WARNING: Business objects cannot be declared with XSD tags directly.
	// You must declare your schema on the generated partner class via external schema declaration.
	public class IncidentCustomNotification : IncidentCustomNotificationBase, Fenvolia.cSupport.Entities.Interfaces.ICustomNotification, IAttachmentContainer {
		#region Constructors

		/// <summary>
		/// Initializes default values for a IncidentCustomNotification instance.
		/// </summary>
		public IncidentCustomNotification() : base(0) {}
	
		/// <summary>
		/// Initializes a IncidentCustomNotification instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the IncidentCustomNotification.</param>
		public IncidentCustomNotification(int identifier) : base(identifier, new IncidentCustomNotificationLoadSpan(false)) {}
	
		/// <summary>
		/// Initializes a IncidentCustomNotification instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the IncidentCustomNotification.</param>	   
		public IncidentCustomNotification(int identifier, IncidentCustomNotificationLoadSpan incidentCustomNotificationLoadSpan) : base(identifier, incidentCustomNotificationLoadSpan) {}

		#endregion
		
		#region Member Forwarders
		/// <summary>
		/// This exposes the event as a number for callers that cannot use the enum type. Assigned
		/// numbers are cast without a range check, so any value is stored.
		/// </summary>
		public long NotificationEventInt 
		{
			get 
			{
				return (long) base.NotificationEvent;
			}
			set 
			{
				base.NotificationEvent = (IncidentNotifcationEvent)value;
			}
		}
		
		public string NotificationEventString
		{
			get
			{
				// Gives the enum member name, or the number as text when no member matches.
				return base.NotificationEvent.ToString();
			}
		}
		
		/// <summary>
		/// This is a numeric view of Recipients with no setter, so recipients change only through
		/// the base property.
		/// </summary>
		public int RecipientsInt
		{
			get
			{
				return (int)base.Recipients;
			}
		}

		public int DeliveryPriorityInt
		{
			get
			{
				return (int)base.DeliveryPriority;
			}
		}
		#endregion
	
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}

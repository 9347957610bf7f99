namespace Fenvolia.cSupport.Entities.Interfaces
{
	/// <summary>
	/// Provides an interface to a custom notification of a work item.
	/// </summary>
	public interface ICustomNotification
	{
		/// <summary>
		/// Gets whether the work item's attachments go with the notification.
		/// </summary>
		bool IncludeAttachments { get; }
		/// <summary>
		/// Gets the events that send the notification, as the bit flags of the event enumeration.
		/// </summary>
		long NotificationEventInt { get; }
	}
}

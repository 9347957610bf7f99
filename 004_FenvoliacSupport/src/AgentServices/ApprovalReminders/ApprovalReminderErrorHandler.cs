using System;

namespace Fenvolia.cSupport.AgentServices.ApprovalReminders
{
	/// <summary>
	/// Handler of the error event the agent service raises when one item fails; the service logs
	/// the failure and goes on with the next item.
	/// </summary>
	/// <param name="sender">The service that raised the event.</param>
	/// <param name="e">The failed item and its exception.</param>
	public delegate void ApprovalReminderErrorHandler(object sender, ApprovalReminderErrorEventArgs e);
}

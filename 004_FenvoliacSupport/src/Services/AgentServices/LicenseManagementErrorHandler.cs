using System;

namespace Fenvolia.cSupport.Services.AgentServices
{
	/// <summary>
	/// Handler of the error event the agent service raises when one item fails; the service logs
	/// the failure and goes on with the next item.
	/// </summary>
	/// <remarks>
	/// Unlike the other agent-service error handlers it takes no sender: the service raises it as
	/// Error(e), and the agents page handles it with the event data alone.
	/// </remarks>
	/// <param name="e">The failed item and its exception.</param>
	public delegate void LicenseManagementErrorHandler(LicenseManagementErrorEventArgs e);
}

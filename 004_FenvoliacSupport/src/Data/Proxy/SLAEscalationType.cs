/*
 * Escalation kinds with fixed values; None is 0, which is also the default value.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public enum SLAEscalationType
	{
		None = 0,
		AutomaticReassignment = 1,
		IncrementPriority = 2,
		SLAIncidentClosure = 3
	}
}

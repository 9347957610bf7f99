namespace Fenvolia.cSupport.Workflow.Entities
{
	/// <summary>
	/// An approver as the approval workflow knows it: an identifier and the kind of record it
	/// identifies. The local service turns it back into a support representative or customer
	/// entity.
	/// </summary>
	public interface IApprover
	{
		/// <summary>
		/// Gets the identifier of the support representative or customer.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Gets whether <see cref="Id"/> names a support representative or a customer.
		/// </summary>
		ApproverType Type { get; }
	}
}

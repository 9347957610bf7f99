using System;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Workflow.Entities
{
	/// <summary>
	/// Whether an approver's id is a support representative or a customer identifier. The values
	/// match the approver types of the approver queries (1 representative, 2 customer).
	/// </summary>
	/// <remarks>
	/// SupportRep and Rep are other names for SupportRepresentative, used by the change and
	/// incident services. They carry the same value, so a comparison with any of the three names
	/// gives the same result. Only SupportRepresentative and Customer are data contract members,
	/// so the value always travels under those names.
	/// </remarks>
	[Serializable]
	[DataContract(Namespace = "http://fenvolia.example/workflow/")]
	public enum ApproverType
	{
		/// <summary>
		/// The id is a support representative identifier.
		/// </summary>
		[EnumMember]
		SupportRepresentative = 1,

		/// <summary>
		/// The id is a customer identifier.
		/// </summary>
		[EnumMember]
		Customer = 2,

		/// <summary>
		/// Same as <see cref="SupportRepresentative"/>.
		/// </summary>
		SupportRep = SupportRepresentative,

		/// <summary>
		/// Same as <see cref="SupportRepresentative"/>.
		/// </summary>
		Rep = SupportRepresentative
	}
}

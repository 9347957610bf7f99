using System;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Workflow.Entities
{
	/// <summary>
	/// The kind of work item an approval workflow runs for. Together with the context id it names
	/// the incident, change or purchase that the approval cycles belong to.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://fenvolia.example/workflow/")]
	public enum ApprovalContext
	{
		/// <summary>
		/// The context id is an incident identifier.
		/// </summary>
		[EnumMember]
		Incident = 0,

		/// <summary>
		/// The context id is a change identifier.
		/// </summary>
		[EnumMember]
		Change = 1,

		/// <summary>
		/// The context id is a purchase identifier.
		/// </summary>
		[EnumMember]
		Purchase = 2
	}
}

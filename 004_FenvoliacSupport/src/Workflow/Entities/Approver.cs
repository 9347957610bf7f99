using System;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Workflow.Entities
{
	/// <summary>
	/// An approver, or an overriding representative, passed between c.Support and the approval
	/// workflow service.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://fenvolia.example/workflow/")]
	public class Approver : IApprover
	{
		private int id;
		private ApproverType type = ApproverType.SupportRepresentative;

		#region Constructors

		/// <summary>
		/// Creates an approver with id 0 of type <see cref="ApproverType.SupportRepresentative"/>.
		/// The properties are set afterwards.
		/// </summary>
		public Approver()
		{
		}

		/// <summary>
		/// Creates an approver for the given record.
		/// </summary>
		/// <param name="id">Identifier of the support representative or customer.</param>
		/// <param name="type">What kind of record <paramref name="id"/> identifies.</param>
		public Approver(int id, ApproverType type)
		{
			this.id = id;
			this.type = type;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the identifier of the support representative or customer.
		/// </summary>
		[DataMember]
		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>
		/// Gets or sets whether <see cref="Id"/> names a support representative or a customer.
		/// </summary>
		[DataMember]
		public ApproverType Type
		{
			get { return type; }
			set { type = value; }
		}

		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Workflow.Entities
{
	/// <summary>
	/// An ordered list of approvers. For a serial cycle the order is the order in which the
	/// approvers are asked.
	/// </summary>
	[Serializable]
	[CollectionDataContract(Namespace = "http://fenvolia.example/workflow/", ItemName = "Approver")]
	public class Approvers : List<Approver>
	{
		/// <summary>
		/// Creates an empty list.
		/// </summary>
		public Approvers()
		{
		}
	}
}
